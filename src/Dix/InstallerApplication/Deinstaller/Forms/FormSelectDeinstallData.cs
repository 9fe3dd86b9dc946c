/*
 * Lets the user pick which application data to deinstall, from a grid bound to the shared
 * deinstaller data. On Load a DataGridViewAdapter ties the grid to Data.CollectionAdapter, whose
 * rows carry a Boolean Selected column. UpdateControls refreshes the message and button texts from
 * the shared Forms objects. The two protected helpers copy row selection between the grid and that
 * column in opposite directions, so the check column can act like a radio group.
 */
using System;

using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using TordeRio.Dix.Data;
using TordeRio.Dix.InstallerApplication.Deinstaller.States;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.Tools.DataGrid;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.Forms
{
  [ComVisible(false)]
  public partial class FormSelectDeinstallData : TordeRio.Dix.InstallerApplication.Forms.FormInstallerBase
  {
    internal DeinstallerData Data
    {
      // Null whenever Forms.Data holds an object of another type.
      get { return Forms.Data as DeinstallerData; }
    }

    /// <summary>
    /// Created only in the Load handler, so it stays null until the form has loaded.
    /// </summary>
    private DataGridViewAdapter GridAdapter;

    #region Initializing code
    public FormSelectDeinstallData()
    {
      InitializeComponent();
      Globals.SetAutoScaleParameters(this);
      // The designer hides this label, so the constructor shows it again.
      lblMessage.Visible = true;
    }
    #endregion


    #region Update controls

    protected override void UpdateControls(UpdateControlArgs args)
    {
      base.UpdateControls(args);
      // Expects at least one entry in Forms.Messages; the label shows the first.
      lblMessage.Text = Forms.Messages[0].Text;
      btnCancel.Text = DIX.Text.Forms.ButtonCancel;
      btnNext.Text = DIX.Text.Forms.ButtonNext;
      btnPrevious.Text = DIX.Text.Forms.ButtonPrevious;
    }

    #endregion



    /// <summary>
    /// Each bound row's Selected column gets true when its grid row is selected and false
    /// otherwise. With MultiSelect off in the designer, at most one row is selected, so at most one
    /// row ends up true. Rows whose DataBoundItem is not a DataRowView are left alone.
    /// </summary>
    protected void UpdateRadioButtonSelection(DataGridView dataGrid)
    {
      for (int i = 0; i < dataGrid.RowCount; i++)
      {
        var gridRow = dataGrid.Rows[i];
        var rowView = gridRow.DataBoundItem as System.Data.DataRowView;
        if (rowView != null)
        {
          var row = rowView.Row;
          if (gridRow.Selected)
          {
            row["Selected"] = true;
          }
          else
          {
            row["Selected"] = false;
          }
        }
      }
    }

    /// <summary>
    /// Selects the first row whose Selected value is true and stops there, so later true rows stay
    /// unselected. Each bound value must be a Boolean; a DBNull would make the cast throw.
    /// </summary>
    protected void InitializeRadioButtonSelection(DataGridView dataGrid)
    {
      for (int i = 0; i < dataGrid.RowCount; i++)
      {
        var gridRow = dataGrid.Rows[i];
        var rowView = gridRow.DataBoundItem as System.Data.DataRowView;
        if (rowView != null)
        {
          var row = rowView.Row;
          var selected = (Boolean)row["Selected"];
          if (selected)
          {
            gridRow.Selected = true;
            break;
          }
        }
      }
    }

    private void FormSelectDeinstallerData_Load(object sender, EventArgs e)
    {
      GridAdapter = new DataGridViewAdapter(dataGrid);
      GridAdapter.ConfigureGrid(Data.CollectionAdapter);
      // Set after the adapter has configured the grid, so rows and columns are sized to their
      // contents.
      dataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
      dataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
    }
  }
}

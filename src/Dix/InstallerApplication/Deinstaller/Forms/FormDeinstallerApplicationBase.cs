/*
 * Base form for the deinstaller dialogs. It exposes the shared DeinstallerData and refreshes the
 * message label and button captions on each UpdateControls call. It also offers two helpers that
 * map between a DataGridView's row selection and a "Selected" column in the bound data rows.
 */
using System.Windows.Forms;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.Forms
{
    /// <summary>
    /// Diese Form dient als Standard-Basisform für Alle Dialoge des Installes.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class FormDeinstallerApplicationBase : TordeRio.Dix.InstallerApplication.Forms.FormInstallerBase
    {
        /// <summary>
        /// The as-cast yields null if Forms.Data holds another type.
        /// </summary>
        internal TordeRio.Dix.InstallerApplication.Deinstaller.States.DeinstallerData Data
        { get { return this.Forms.Data as TordeRio.Dix.InstallerApplication.Deinstaller.States.DeinstallerData; } }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="FormDeinstallerApplicationBase"/> Form.
        /// </summary>
        public FormDeinstallerApplicationBase()
        {
            InitializeComponent();
            Globals.SetAutoScaleParameters(this);

            // The designer creates the label hidden; here it is made visible, and derived
            // designers move and resize it.
            lblMessage.Visible = true;
        }

        protected override void UpdateControls(TordeRio.Dix.Interfaces.State.UpdateControlArgs args)
        {
            base.UpdateControls(args);

            // Reads only the first message, so Forms.Messages needs at least one entry whenever
            // controls update.
            lblMessage.Text = this.Forms.Messages[0].Text;

            this.btnCancel.Text = DIX.Text.Forms.ButtonCancel;
            this.btnNext.Text = DIX.Text.Forms.ButtonNext;
            this.btnPrevious.Text = DIX.Text.Forms.ButtonPrevious;
        }

        /// <summary>
        /// Copies each bound row's grid selection into that row's "Selected" column, writing true
        /// or false. Rows not backed by a DataRowView are skipped.
        /// </summary>
        protected void UpdateRadioButtonSelection(DataGridView dataGrid)
        {
            for (int i = 0; i < dataGrid.RowCount; i++)
            {
                DataGridViewRow row = dataGrid.Rows[i];
                System.Data.DataRowView rowView = row.DataBoundItem as System.Data.DataRowView;
                if (rowView != null)
                {
                    System.Data.DataRow dataRow = rowView.Row;
                    if (row.Selected == true)
                        dataRow["Selected"] = true;
                    else
                        dataRow["Selected"] = false;
                }
            }
        }

        protected void InitializeRadioButtonSelection(DataGridView dataGrid)
        {
            for (int i = 0; i < dataGrid.RowCount; i++)
            {
                DataGridViewRow row = dataGrid.Rows[i];
                System.Data.DataRowView rowView = row.DataBoundItem as System.Data.DataRowView;
                if (rowView != null)
                {
                    // Selects only the first row whose "Selected" value is true and then stops.
                    // The cast expects the column to hold a non-null bool.
                    if ((bool)rowView.Row["Selected"] == true)
                    {
                        row.Selected = true;
                        return;
                    }
                }
            }
        }
    }
}

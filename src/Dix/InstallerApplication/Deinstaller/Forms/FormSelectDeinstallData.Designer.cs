namespace TordeRio.Dix.InstallerApplication.Deinstaller.Forms
{
  partial class FormSelectDeinstallData
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.lblMessage = new TordeRio.Dix.InstallerApplication.Controls.Label();
      this.dataGrid = new System.Windows.Forms.DataGridView();
      this.label1 = new TordeRio.Dix.InstallerApplication.Controls.Label();
      this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.Language = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.InstalledVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ApplicationName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.panelMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
      this.SuspendLayout();
      // 
      // panelMain
      // 
      this.panelMain.Controls.Add(this.dataGrid);
      this.panelMain.Controls.Add(this.label1);
      this.panelMain.Controls.Add(this.lblMessage);
      // 
      // lblMessage
      // 
      this.lblMessage.Location = new System.Drawing.Point(19, 16);
      this.lblMessage.Name = "lblMessage";
      this.lblMessage.Size = new System.Drawing.Size(457, 246);
      this.lblMessage.TabIndex = 0;
      this.lblMessage.Text = "Message";
      this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lblMessage.Visible = false;
      // 
      // dataGrid
      // 
      this.dataGrid.AllowUserToAddRows = false;
      this.dataGrid.AllowUserToDeleteRows = false;
      this.dataGrid.AllowUserToResizeColumns = false;
      this.dataGrid.AllowUserToResizeRows = false;
      this.dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selected,
            this.Language,
            this.InstalledVersion,
            this.ApplicationName});
      this.dataGrid.EnableHeadersVisualStyles = false;
      this.dataGrid.Location = new System.Drawing.Point(13, 28);
      this.dataGrid.MultiSelect = false;
      this.dataGrid.Name = "dataGrid";
      this.dataGrid.RowHeadersVisible = false;
      this.dataGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.dataGrid.RowTemplate.Height = 18;
      this.dataGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGrid.Size = new System.Drawing.Size(472, 245);
      this.dataGrid.TabIndex = 7;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(10, 12);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(267, 13);
      this.label1.TabIndex = 8;
      this.label1.Text = "Wählen Sie die zu deinstallierenden Anwendungsdaten";
      // 
      // Selected
      // 
      this.Selected.DataPropertyName = "Selected";
      this.Selected.HeaderText = "";
      this.Selected.Name = "Selected";
      this.Selected.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this.Selected.Width = 24;
      // 
      // Language
      // 
      this.Language.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Language.DataPropertyName = "DisplayName";
      this.Language.HeaderText = "Application data";
      this.Language.Name = "Language";
      this.Language.ReadOnly = true;
      this.Language.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // InstalledVersion
      // 
      this.InstalledVersion.DataPropertyName = "InstalledVersion";
      this.InstalledVersion.HeaderText = "Installierte Version";
      this.InstalledVersion.Name = "InstalledVersion";
      this.InstalledVersion.ReadOnly = true;
      this.InstalledVersion.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.InstalledVersion.Width = 200;
      // 
      // ApplicationName
      // 
      this.ApplicationName.DataPropertyName = "ApplicationName";
      this.ApplicationName.HeaderText = "ApplicationName";
      this.ApplicationName.Name = "ApplicationName";
      this.ApplicationName.ReadOnly = true;
      this.ApplicationName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ApplicationName.Visible = false;
      // 
      // FormSelectDeinstallData
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Name = "FormSelectDeinstallerData";
      this.Load += new System.EventHandler(this.FormSelectDeinstallerData_Load);
      this.panelMain.ResumeLayout(false);
      this.panelMain.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    protected TordeRio.Dix.InstallerApplication.Controls.Label lblMessage;
    private System.Windows.Forms.DataGridView dataGrid;
    private TordeRio.Dix.InstallerApplication.Controls.Label label1;
    private System.Windows.Forms.DataGridViewCheckBoxColumn Selected;
    private System.Windows.Forms.DataGridViewTextBoxColumn Language;
    private System.Windows.Forms.DataGridViewTextBoxColumn InstalledVersion;
    private System.Windows.Forms.DataGridViewTextBoxColumn ApplicationName;
  }
}

namespace TordeRio.Dix.InstallerApplication.Deinstaller.Forms
{
    partial class FormSelectDeinstallApplications
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.btnTest = new System.Windows.Forms.Button();
            this.label1 = new TordeRio.Dix.InstallerApplication.Controls.Label();
            this.dataGrid = new System.Windows.Forms.DataGridView();
            this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Language = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InstalledVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ApplicationName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(19, 28);
            this.lblMessage.Size = new System.Drawing.Size(457, 234);
            // 
            // btnCancel
            // 
            this.btnCancel.TabIndex = 0;
            // 
            // btnPrevious
            // 
            this.btnPrevious.TabIndex = 1;
            // 
            // btnNext
            // 
            this.btnNext.TabIndex = 2;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.dataGrid);
            this.panelMain.Controls.Add(this.label1);
            this.panelMain.Controls.Add(this.btnTest);
            this.panelMain.TabIndex = 0;
            this.panelMain.Controls.SetChildIndex(this.btnTest, 0);
            this.panelMain.Controls.SetChildIndex(this.label1, 0);
            this.panelMain.Controls.SetChildIndex(this.lblMessage, 0);
            this.panelMain.Controls.SetChildIndex(this.dataGrid, 0);
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(12, 346);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(75, 23);
            this.btnTest.TabIndex = 0;
            this.btnTest.Text = "Test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(267, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Wählen Sie die zu deinstallierenden DSS Anwendungen";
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
            this.dataGrid.Location = new System.Drawing.Point(12, 28);
            this.dataGrid.MultiSelect = false;
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.RowHeadersVisible = false;
            this.dataGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGrid.RowTemplate.Height = 18;
            this.dataGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGrid.Size = new System.Drawing.Size(472, 245);
            this.dataGrid.TabIndex = 0;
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
            this.Language.HeaderText = "Application";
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
            // FormSelectDeinstallApplications
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "FormSelectDeinstallApplications";
            this.Load += new System.EventHandler(this.FormSelectApplications_Load);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnTest;
        private TordeRio.Dix.InstallerApplication.Controls.Label label1;
        private System.Windows.Forms.DataGridView dataGrid;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Selected;
        private System.Windows.Forms.DataGridViewTextBoxColumn Language;
        private System.Windows.Forms.DataGridViewTextBoxColumn InstalledVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn ApplicationName;
    }
}

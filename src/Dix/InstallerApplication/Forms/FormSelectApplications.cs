/*
 * Wizard page that lists the applications available to install in a grid. On Load it first
 * refreshes each application's selection from the installation info. It then binds the grid
 * through a DataGridViewAdapter, sizes rows and columns to their content, and highlights the first
 * row. CheckAll marks every displayed installation as selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TordeRio.Dix.InstallerApplication.Controls;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.Tools.DataGrid;

namespace TordeRio.Dix.InstallerApplication.Forms
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FormSelectApplications : FormInstallerApplicationBase
    {
        // Methods
        public FormSelectApplications()
        {
            this.InitializeComponent();
            Globals.SetAutoScaleParameters(this);
            // Replaces the fixed designer text of label1 with the localized string.
            this.label1.Text = DIX.Text.Forms.SelectApplicationsToInstall;
            return;
        }

        private void CheckAll()
        {
            // Only entries in DisplayedInstallations are marked; anything else in Applications
            // keeps its current value.
            foreach (ExtendedApplicationInstallationInfo installation in this.Data.Applications.DisplayedInstallations)
            {
                installation.Selected = true;
            }
            return;
        }

        private void FormSelectApplications_Load(object sender, EventArgs e)
        {
            // The selection is refreshed before binding, so the grid shows the updated values from
            // the start.
            this.Data.Applications.UpdateApplicationSelectionFromTelveRixInfoApplication();
            this.GridAdapter = new DataGridViewAdapter(this.dataGrid);
            this.GridAdapter.ConfigureGrid(this.Data.Applications.CollectionAdapter);
            this.dataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            // Rows[0] throws when the grid has no rows, so at least one application must be bound
            // at this point.
            this.dataGrid.Rows[0].Selected = true;
            this.GridAdapter.BeginEditWorkaround();
            return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            return;
        }

        private void InitializeComponent()
        {
            this.btnTest = new Button();
            this.label1 = new Controls.Label();
            this.dataGrid = new DataGridView();
            this.panelMain.SuspendLayout();
            ((ISupportInitialize)this.dataGrid).BeginInit();
            base.SuspendLayout();
            this.panelMain.Controls.Add(this.dataGrid);
            this.panelMain.Controls.Add(this.label1);
            this.panelMain.Controls.Add(this.btnTest);
            this.panelMain.Controls.SetChildIndex(this.btnTest, 0);
            this.panelMain.Controls.SetChildIndex(this.label1, 0);
            this.panelMain.Controls.SetChildIndex(this.lblMessage, 0);
            this.panelMain.Controls.SetChildIndex(this.dataGrid, 0);
            Point location = new Point(12, 0x15a);
            this.btnTest.Location = location;
            this.btnTest.Name = "btnTest";
            Size size = new Size(0x4b, 0x17);
            this.btnTest.Size = size;
            this.btnTest.TabIndex = 0;
            this.btnTest.Text = "Test";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Visible = false;
            this.label1.AutoSize = true;
            location = new Point(9, 12);
            this.label1.Location = location;
            this.label1.Name = "label1";
            size = new Size(0xff, 13);
            this.label1.Size = size;
            this.label1.TabIndex = 6;
            this.label1.Text = "Wählen Sie die zu installierenden DSS Anwendungen";
            this.label1.UseMnemonic = false;
            this.dataGrid.AllowUserToAddRows = false;
            this.dataGrid.AllowUserToDeleteRows = false;
            this.dataGrid.AllowUserToResizeColumns = false;
            this.dataGrid.AllowUserToResizeRows = false;
            this.dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid.EnableHeadersVisualStyles = false;
            location = new Point(12, 0x1c);
            this.dataGrid.Location = location;
            this.dataGrid.MultiSelect = false;
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.RowHeadersVisible = false;
            this.dataGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGrid.RowTemplate.Height = 0x12;
            this.dataGrid.RowTemplate.Resizable = DataGridViewTriState.False;
            this.dataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            size = new Size(0x1d8, 0xf5);
            this.dataGrid.Size = size;
            this.dataGrid.TabIndex = 7;
            base.AutoScaleMode = AutoScaleMode.None;
            base.Name = "FormSelectApplications";
            base.Load += new EventHandler(this.FormSelectApplications_Load);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            ((ISupportInitialize)this.dataGrid).EndInit();
            base.ResumeLayout(false);
            return;
        }


        // Fields
        private DataGridViewAdapter GridAdapter;
        private IContainer components = null;
        /// <summary>
        /// Created hidden, and no click handler is wired to it here.
        /// </summary>
        private Button btnTest;
        private Controls.Label label1;
        private DataGridView dataGrid;
    }
}

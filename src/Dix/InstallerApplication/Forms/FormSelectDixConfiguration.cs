/*
 * Wizard page where the user picks one configuration from a grid bound to DixConfigurations. The
 * check column is read-only. Each change of the highlighted row is written into the bound rows'
 * Selected values through the base helper, so the ticked box follows the highlighted row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TordeRio.Dix.Data;
using TordeRio.Dix.InstallerApplication.Controls;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.InstallerApplication.Forms
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FormSelectDixConfiguration : FormInstallerApplicationBase
    {
        // Methods
        public FormSelectDixConfiguration()
        {
            this.InitializeComponent();
            Globals.SetAutoScaleParameters(this);
            return;
        }

        private void dataGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Every bound row's Selected value is rewritten on each change. With MultiSelect off,
            // at most one row ends up true.
            base.UpdateRadioButtonSelection(this.dataGrid);
            return;
        }

        private void FormSelectDixConfiguration_Load(object sender, EventArgs e)
        {
            // Binding happens at Load. The columns defined in InitializeComponent pick their
            // values by DataPropertyName, including the hidden Name and ConfigurationId.
            this.dataGrid.DataSource = this.Data.DixConfigurations;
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
            this.Selected = new DataGridViewCheckBoxColumn();
            this.Language = new DataGridViewTextBoxColumn();
            this.Description = new DataGridViewTextBoxColumn();
            this.ConfigurationName = new DataGridViewTextBoxColumn();
            this.ConfigurationId = new DataGridViewTextBoxColumn();
            this.panelMain.SuspendLayout();
            ((ISupportInitialize)this.dataGrid).BeginInit();
            base.SuspendLayout();
            this.panelMain.Controls.Add(this.dataGrid);
            this.panelMain.Controls.Add(this.label1);
            this.panelMain.Controls.Add(this.btnTest);
            this.panelMain.Controls.SetChildIndex(this.btnTest, 0);
            this.panelMain.Controls.SetChildIndex(this.lblMessage, 0);
            this.panelMain.Controls.SetChildIndex(this.label1, 0);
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
            size = new Size(0xf2, 13);
            this.label1.Size = size;
            this.label1.TabIndex = 6;
            this.label1.Text = "Wählen Sie die zu installierende DSS Konfiguration";
            this.label1.UseMnemonic = false;
            this.dataGrid.AllowUserToAddRows = false;
            this.dataGrid.AllowUserToDeleteRows = false;
            this.dataGrid.AllowUserToResizeColumns = false;
            this.dataGrid.AllowUserToResizeRows = false;
            this.dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataGridViewColumn[] gridColumns = new DataGridViewColumn[] { this.Selected, this.Language, this.Description, this.ConfigurationName, this.ConfigurationId };
            this.dataGrid.Columns.AddRange(gridColumns);
            this.dataGrid.EnableHeadersVisualStyles = false;
            location = new Point(10, 0x1c);
            this.dataGrid.Location = location;
            this.dataGrid.MultiSelect = false;
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.RowHeadersVisible = false;
            this.dataGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGrid.RowTemplate.Height = 0x12;
            this.dataGrid.RowTemplate.Resizable = DataGridViewTriState.False;
            this.dataGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            size = new Size(0x1da, 0xf5);
            this.dataGrid.Size = size;
            this.dataGrid.TabIndex = 7;
            this.dataGrid.SelectionChanged += new EventHandler(this.dataGrid_SelectionChanged);
            this.Selected.DataPropertyName = "Selected";
            this.Selected.HeaderText = "";
            this.Selected.Name = "Selected";
            this.Selected.ReadOnly = true;
            this.Selected.Resizable = DataGridViewTriState.False;
            this.Selected.Width = 0x18;
            this.Language.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Language.DataPropertyName = "DisplayName";
            this.Language.HeaderText = "DSS Konfiguration";
            this.Language.Name = "Language";
            this.Language.ReadOnly = true;
            this.Language.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.Description.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Description.DataPropertyName = "Description";
            this.Description.HeaderText = "Beschreibung";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            this.Description.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ConfigurationName.DataPropertyName = "Name";
            this.ConfigurationName.HeaderText = "Name";
            this.ConfigurationName.Name = "ConfigurationName";
            this.ConfigurationName.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ConfigurationName.Visible = false;
            this.ConfigurationId.DataPropertyName = "ConfigurationId";
            this.ConfigurationId.HeaderText = "ConfigurationId";
            this.ConfigurationId.Name = "ConfigurationId";
            this.ConfigurationId.ReadOnly = true;
            this.ConfigurationId.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.ConfigurationId.Visible = false;
            base.AutoScaleMode = AutoScaleMode.None;
            base.Name = "FormSelectDixConfiguration";
            base.Load += new EventHandler(this.FormSelectDixConfiguration_Load);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            ((ISupportInitialize)this.dataGrid).EndInit();
            base.ResumeLayout(false);
            return;
        }


        // Fields
        private IContainer components = null;
        private Button btnTest;
        private Controls.Label label1;
        private DataGridView dataGrid;
        /// <summary>
        /// Because this column is read-only, ticks come only from the row selection and never from
        /// clicking a box.
        /// </summary>
        private DataGridViewCheckBoxColumn Selected;
        private DataGridViewTextBoxColumn Language;
        private DataGridViewTextBoxColumn Description;
        private DataGridViewTextBoxColumn ConfigurationName;
        private DataGridViewTextBoxColumn ConfigurationId;
    }
}

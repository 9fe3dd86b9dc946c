/*
 * Wizard page where the user chooses the installer info file. Load shows the current
 * InstallationSource in a read-only text box. The "---" button opens a file dialog that starts in
 * the folder of the current source. Pressing F12 while that button has focus fills in a fixed file
 * on the build machine share instead. Either way the chosen path is written to the shared
 * InstallerData and mirrored in the text box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplicationCommon;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication.Forms
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FormSelectInstallationSource : FormInstallerBase
    {
        // Methods
        public FormSelectInstallationSource()
        {
            this.InitializeComponent();
            Globals.SetAutoScaleParameters(this);
            return;
        }

        private void btnSelectInstallationSource_Click(object sender, EventArgs e)
        {
            // InstallationSource must not be null here. An empty value leaves the dialog's
            // designer defaults in place. For "C:\inst\TelveRixInfo.dixinst" the dialog opens in
            // "C:\inst" with DefaultExt ".dixinst".
            if (this.Data.InstallationSource.Length > 0)
            {
                this.openFileDialog.InitialDirectory = Path.GetDirectoryName(this.Data.InstallationSource);
                this.openFileDialog.DefaultExt = Path.GetExtension(this.Data.InstallationSource);
            }
            // Cancelling the dialog leaves both the data and the text box unchanged.
            if (this.openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            this.Data.InstallationSource = this.openFileDialog.FileName;
            this.tbInstallationSource.Text = this.Data.InstallationSource;
            return;
        }

        private void btnSelectInstallationSource_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                // The path is plain string concatenation; no separator is inserted between the
                // share path and the file name.
                this.Data.InstallationSource = DixProject.GetBuildmachineBuildShare() + TelveRixInfo.TelveRixInfoFileName;
                this.tbInstallationSource.Text = this.Data.InstallationSource;
                // Marking the key handled stops any further processing of F12.
                e.Handled = true;
            }
            return;
        }

        private void FormSelectInstallationSource_Load(object sender, EventArgs e)
        {
            this.tbInstallationSource.Text = this.Data.InstallationSource;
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
            this.tbInstallationSource = new TextBox();
            this.btnSelectInstallationSource = new Button();
            this.openFileDialog = new OpenFileDialog();
            this.panelMain.SuspendLayout();
            base.SuspendLayout();
            this.btnCancel.TabIndex = 0;
            this.btnPrevious.TabIndex = 1;
            this.btnNext.TabIndex = 2;
            this.panelMain.Controls.Add(this.btnSelectInstallationSource);
            this.panelMain.Controls.Add(this.tbInstallationSource);
            this.panelMain.TabIndex = 0;
            Point point = new Point(0x1a, 0x3a);
            this.tbInstallationSource.Location = point;
            this.tbInstallationSource.Name = "tbInstallationSource";
            this.tbInstallationSource.ReadOnly = true;
            Size size = new Size(0x19b, 20);
            this.tbInstallationSource.Size = size;
            this.tbInstallationSource.TabIndex = 1;
            this.tbInstallationSource.TabStop = false;
            point = new Point(0x1bb, 0x37);
            this.btnSelectInstallationSource.Location = point;
            this.btnSelectInstallationSource.Name = "btnSelectInstallationSource";
            size = new Size(0x18, 0x17);
            this.btnSelectInstallationSource.Size = size;
            this.btnSelectInstallationSource.TabIndex = 0;
            this.btnSelectInstallationSource.Text = "---";
            this.btnSelectInstallationSource.UseVisualStyleBackColor = true;
            this.btnSelectInstallationSource.Click += new EventHandler(this.btnSelectInstallationSource_Click);
            this.btnSelectInstallationSource.KeyDown += new KeyEventHandler(this.btnSelectInstallationSource_KeyDown);
            this.openFileDialog.FileName = "TelveRixInfo.dixinst";
            this.openFileDialog.Filter = "DSS Installer Info (*.dixinst)|*.dixinst";
            base.AutoScaleMode = AutoScaleMode.None;
            base.Name = "FormSelectInstallationSource";
            base.Load += new EventHandler(this.FormSelectInstallationSource_Load);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            base.ResumeLayout(false);
            return;
        }

        // Properties
        internal InstallerData Data
        {
            get
            {
                // The as-cast returns null when the shared data is not an InstallerData.
                return (this.Forms.Data as InstallerData);
            }
        }


        // Fields
        private IContainer components = null;
        private Button btnSelectInstallationSource;
        /// <summary>
        /// This text box is read-only and out of the tab order, so only code changes its text.
        /// </summary>
        private TextBox tbInstallationSource;
        private OpenFileDialog openFileDialog;
    }
}

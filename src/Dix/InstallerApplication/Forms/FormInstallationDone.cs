/*
 * Closing wizard page that reveals the inherited message label only once the installer data
 * carries a completion message.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.InstallerApplication.Forms
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FormInstallationDone : FormInstallerApplicationBase
    {
        // Methods
        public FormInstallationDone()
        {
            this.InitializeComponent();
            Globals.SetAutoScaleParameters(this);
            return;
        }

        protected override void UpdateControls(UpdateControlArgs args)
        {
            base.UpdateControls(args);
            // The label stays hidden while InstallationDoneMessage is null or empty. Once shown,
            // it is never hidden again here. The text it shows is the one base.UpdateControls has
            // just set from the first form message, not InstallationDoneMessage itself.
            if (!string.IsNullOrEmpty(this.Data.InstallationDoneMessage) && !this.lblMessage.Visible)
            {
                this.lblMessage.Visible = true;
            }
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
            this.panelMain.SuspendLayout();
            base.SuspendLayout();
            this.lblMessage.UseMnemonic = false;
            base.AutoScaleMode = AutoScaleMode.None;
            base.Name = "FormInstallationDone";
            this.panelMain.ResumeLayout(false);
            base.ResumeLayout(false);
            return;
        }


        // Fields
        private IContainer components = null;
    }
}

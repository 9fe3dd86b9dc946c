/*
 * Wizard page that shows only the message label inherited from its base. It turns that label on
 * right after the base constructor has hidden it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TordeRio.Dix.Data;
using TordeRio.Dix.InstallerApplication.Deinstaller;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.InstallerApplication.Forms
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FormInstallApplications : FormInstallerApplicationBase
    {
        // Methods
        public FormInstallApplications()
        {
            this.InitializeComponent();
            Globals.SetAutoScaleParameters(this);
            // The base constructor sets this label to hidden. Turning it back on means the text
            // that base.UpdateControls puts into it is shown on this page from the start.
            this.lblMessage.Visible = true;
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
            base.Name = "FormInstallApplications";
            this.panelMain.ResumeLayout(false);
            base.ResumeLayout(false);
            return;
        }


        // Fields
        private IContainer components = null;
    }
}

/*
 * Dialog offering three radio buttons that map onto Data.SelectedInstallationChange. Load sets the
 * localized texts and then checks the button that matches the stored choice. Any stored value
 * other than autostart or data deinstallation checks the applications button. Each button's Tag
 * string "0", "1" or "2" tells rb_CheckedChanged which enum value to store.
 */
using System;
using System.Windows.Forms;
using TordeRio.Dix.InstallerApplication.Deinstaller.States;
using TordeRio.Dix.InstallerApplication.Installer;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.Forms
{
    /// <summary>
    /// Diese Form dient zum Auswählen der gewünschten Installationsänderung.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class FormSelectInstallationChanges : FormDeinstallerApplicationBase
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="FormSelectInstallationChanges"/> Form.
        /// </summary>
        public FormSelectInstallationChanges()
        {
            InitializeComponent();
            Globals.SetAutoScaleParameters(this);
        }

        private void FormSelectApplications_Load(object sender, EventArgs e)
        {
            // texte laden
            grpChangeInstallation.Text = DIX.Text.States.InstallationChangeSelection;
            rbChangeAutostart.Text = DIX.Text.States.SelectInstallationChangesChangeAutostart;
            rbDeinstallApplications.Text = DIX.Text.States.SelectInstallationChangesDeinstallApplications;
            rbDeinstallData.Text = DIX.Text.Special.DeinstallApplicationData;

            // Checking a button here raises rb_CheckedChanged, which writes the same value back
            // into Data.
            switch (Data.SelectedInstallationChange)
            {
                case SelectedInstallationChange.DixManagerAutostart:
                    rbChangeAutostart.Checked = true;
                    break;
                case SelectedInstallationChange.DeinstallData:
                    rbDeinstallData.Checked = true;
                    break;
                default: // SelectInstallationChangesDeinstallApplications
                    rbDeinstallApplications.Checked = true;
                    break;
            }

        }

        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (sender as RadioButton);
            if (rb == null)
                return;

            // CheckedChanged fires for the button losing the check as well as the one gaining it.
            // Only the newly checked button updates Data.
            if (rb.Checked == false)
                return;

            string tag = rb.Tag as string;
            // A Tag that is not a string, or a string other than "0" to "2", leaves the selection
            // unchanged.
            switch(tag)
            {
                case "0":
                    Data.SelectedInstallationChange = SelectedInstallationChange.DixManagerAutostart;
                    break;
                case "1":
                    Data.SelectedInstallationChange = SelectedInstallationChange.DeinstallApplications;
                    break;
                case "2":
                    Data.SelectedInstallationChange = SelectedInstallationChange.DeinstallData;
                    break;
               
            }

        }
    }
}

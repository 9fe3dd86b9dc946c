/*
 * Dialog that binds one checkbox to Data.AutostartDixManager. Load copies the stored value into
 * the box and sets the localized texts, and every change of the check writes straight back to the
 * data.
 */
using TordeRio.Dix.InstallerApplication.Installer;
using TordeRio.Dix.InstallerApplication.Deinstaller.States;
using System.Windows.Forms;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.Forms
{
    /// <summary>
    /// Diese Form dient zum Einstellen zusätzlicher Parameter (Autostart).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class FormSelectAdditionalParameters : FormDeinstallerApplicationBase
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="FormSelectAdditionalParameters"/> Form.
        /// </summary>
        public FormSelectAdditionalParameters()
        {
            InitializeComponent();
            Globals.SetAutoScaleParameters(this);
        }

        private void FormSelectAdditionalParameters_Load(object sender, System.EventArgs e)
        {
            // Setting Checked raises CheckedChanged only if the value differs, and the handler
            // then writes that same value back.
            chkAutostart.Checked = Data.AutostartDixManager;

            // texte laden
            gbAutostart.Text = DIX.Text.Forms.Autostart;
            chkAutostart.Text = DIX.Text.Forms.AutostartDixManagerOnWindowsStart;
        }

        private void chkAutostart_CheckedChanged(object sender, System.EventArgs e)
        {
            Data.AutostartDixManager = chkAutostart.Checked;
        }
    }
}

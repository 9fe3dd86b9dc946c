using System.Windows.Forms;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.Forms
{
    /// <summary>
    /// Diese Form dient zum Anzeigen einer Meldung des Installers.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class FormMessage : FormDeinstallerApplicationBase
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="FormMessage"/> Form.
        /// </summary>
        public FormMessage()
        {
            InitializeComponent();
            Globals.SetAutoScaleParameters(this);
        }

        protected override void UpdateControls(TordeRio.Dix.Interfaces.State.UpdateControlArgs args)
        {
            base.UpdateControls(args);

            // The base UpdateControls already sets this text; the page shows only the first entry
            // of Messages.
            lblMessage.Text = this.Forms.Messages[0].Text;
        }
    }
}

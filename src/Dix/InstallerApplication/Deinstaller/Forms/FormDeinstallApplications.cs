/*
 * Screen the deinstall states show while work runs. The constructor makes the inherited message
 * label visible.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TordeRio.Dix.InstallerApplication.Deinstaller.States;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.Forms
{
  [ComVisible(false)]
  public partial class FormDeinstallApplications : FormDeinstallerApplicationBase
  {
    #region Initializing code
    public FormDeinstallApplications()
    {
      InitializeComponent();
      Globals.SetAutoScaleParameters(this);
      lblMessage.Visible = true;
      // Mnemonic processing is off, so an ampersand in a message is drawn literally instead of
      // underlining the next character.
      lblMessage.UseMnemonic = false;
    }
    #endregion
  }
}

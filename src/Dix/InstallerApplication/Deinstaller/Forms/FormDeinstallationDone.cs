/*
 * Final screen of a deinstallation. It builds the designer layout and applies the shared
 * auto-scale settings, adding nothing to its base form.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TordeRio.Dix.InstallerApplication.Deinstaller.States;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.Forms
{
  [ComVisible(false)]
  public partial class FormDeinstallationDone : FormDeinstallerApplicationBase
  {
    #region Initializing code
    public FormDeinstallationDone()
    {
      InitializeComponent();
      Globals.SetAutoScaleParameters(this);
    }
    #endregion
  }
}

/*
 * Installation status values, running from Unknown (0, the default) through Installed (3).
 */
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Tools.Installer.Registry
{
  [ComVisible(false)]
  public enum InstallationStatusValue
  {
    Unknown,
    Installing,
    InstallationFailed,
    Installed
  }
}

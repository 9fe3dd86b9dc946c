/*
 * Install or update mode for a package; Install is 0 and the default.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Packages
{
  [ComVisible(false)]
    public enum DixPackageInstallMode
  {
    Install,
    Update
  }
}

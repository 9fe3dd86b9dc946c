/*
 * Lists six ways a package version is chosen; AutoIncrement is 0 and the default.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Packages
{
  [ComVisible(false)]
  public enum BuildPackageVersionMode
  {
    AutoIncrement,
    UseFileVerion,
    UseFirmwareVersion,
    UseDatabaseVersion,
    Manual,
    CalculatedFileVersion
  }
}

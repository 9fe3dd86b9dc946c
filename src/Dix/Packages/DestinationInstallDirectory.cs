/*
 * Two choices of installation target directory; ComponentCode is 0 and the default.
 */
using System.Runtime.InteropServices;
namespace TordeRio.Dix.Packages
{
  [ComVisible(false)]
  public enum DestinationInstallDirectory 
  {
    ComponentCode,
    ComponentData
  }
}

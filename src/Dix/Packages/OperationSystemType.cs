/*
 * Operating system target filter; All is 0, then x32 is 1 and x64 is 2.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Packages
{
  [ComVisible(false)]
  public enum OperationSystemType
  {
    All,
    x32,
    x64
  }
}

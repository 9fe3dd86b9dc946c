/*
 * Lists four object creation modes; Singleton is 0 and the default.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Microkernel
{
  [ComVisible(false)]
  public enum DixObjectCreationMode
  {
    Singleton,
    SingletonPerApplication,
    New,
    Remoting
  }
}

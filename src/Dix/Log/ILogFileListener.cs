/*
 * Declares a sink that receives log output one line at a time.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Log
{
  [ComVisible(false)]
  public interface ILogFileListener
  {
    void WriteLine(string line);
  }
}

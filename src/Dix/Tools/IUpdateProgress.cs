/*
 * Progress callback that takes a percent and a message and returns a bool.
 */
using System.Runtime.InteropServices;


namespace TordeRio.Dix.Tools
{
  [ComVisible(false)]
  public interface IUpdateProgress
  {
    bool Update(int percent, string msg);
  }
}

/*
 * Direction of counting, up or down; Up is 0 and the default.
 */
namespace TordeRio.Dix.State
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public enum CountDirection
  {
    Up,
    Down
  }
}

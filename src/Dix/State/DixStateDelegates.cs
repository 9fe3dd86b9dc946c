/*
 * Declares a parameterless delegate that returns a DixState, a parameterless void transition
 * delegate, and the three-value DixStates enum.
 */
using TordeRio.Dix.Interfaces.State;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.State
{
  [ComVisible(false)]
  public delegate DixState DixSubState();

  [ComVisible(false)]
  public delegate void StateTransitionDelegate();

  [ComVisible(false)]
  public enum DixStates
  {
    None,
    BrowserInfo,
    ExecuteSM
  }
}

using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.State
{
    /// <summary>
    /// A state of a state machine; DixState implements it.
    /// </summary>
    [ComVisible(false)]
    public interface IDixState
    {
    }
}

using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.State
{
    /// <summary>
    /// A state machine as it is handed to containers and contexts; DixStateMachine implements it.
    /// </summary>
    [ComVisible(false)]
    public interface IDixStateMachine
    {
    }
}

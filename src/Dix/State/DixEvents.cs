using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.State
{
    /// <summary>
    /// Tick length of the state logic and the command notification of a context.
    /// </summary>
    [ComVisible(false)]
    public class DixEvents : IDixStateCommandContext
    {
        /// <summary>
        /// Milliseconds per tick, the same as UpdateStateArgs.MilliSecondsPerUpdate.
        /// </summary>
        public static int TickResolution = 50;

        /// <summary>
        /// The states read the command from Command.Value on the next tick, so nothing more is
        /// needed here.
        /// </summary>
        public void ExecuteCommand(string cmd)
        {
        }
    }
}

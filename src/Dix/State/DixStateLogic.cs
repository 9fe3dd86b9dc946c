using System.Runtime.InteropServices;

namespace TordeRio.Dix.State
{
    /// <summary>
    /// The state logic of the process; the first context made is its default context.
    /// </summary>
    [ComVisible(false)]
    internal class DixStateLogic
    {
        internal static readonly DixStateLogic Singleton = new DixStateLogic();

        internal DixStateLogicContext defaultStateContext;
    }
}

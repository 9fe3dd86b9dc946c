using System.Runtime.InteropServices;

namespace TordeRio.Dix.State
{
    /// <summary>
    /// Parameters handed to a state; derive to add some.
    /// </summary>
    [ComVisible(false)]
    public class DixStateParams
    {
    }

    /// <summary>
    /// Whether entering and leaving a state is written to the trace.
    /// </summary>
    [ComVisible(false)]
    public class DixStateLogEnabler
    {
        public bool Enter = true;
        public bool Leave = true;
    }
}

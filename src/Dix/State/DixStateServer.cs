using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.State
{
    /// <summary>
    /// Tells listeners which state was entered and keeps the nesting level used in the state log.
    /// </summary>
    [ComVisible(false)]
    public class DixStateServer
    {
        /// <summary>
        /// The state entered last, over all machines.
        /// </summary>
        public static DixState CurrentState;

        public int CurrentNestingLevel;

        internal event StateChangedEventHandler StateChanged;

        public void FireStateChanged(DixState state)
        {
            if (StateChanged != null)
            {
                StateChanged(state, new StateChangedEventArgs());
            }
        }
    }

    [ComVisible(false)]
    public class StateChangedEventArgs : EventArgs
    {
    }
}

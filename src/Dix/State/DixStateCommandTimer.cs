using System.Runtime.InteropServices;

namespace TordeRio.Dix.State
{
    /// <summary>
    /// Fires Command into the state's command once TimeInMs have passed in the state; an empty
    /// Command only measures the time. Cleared on every enter of the state.
    /// </summary>
    [ComVisible(false)]
    public class DixStateCommandTimer
    {
        public string Command = "";
        public int TimeInMs;

        private DixState state;
        private int milliSecValue;

        public DixStateCommandTimer(DixState state)
        {
            this.state = state;
        }

        public void Clear()
        {
            Command = "";
            TimeInMs = 0;
            milliSecValue = 0;
        }

        public void UpdateTimer()
        {
            milliSecValue += DixEvents.TickResolution;
        }

        public bool IsFinished()
        {
            return TimeInMs > 0 && milliSecValue >= TimeInMs;
        }

        public void FireCommand()
        {
            string command = Command;
            Clear();
            state.GetCommand().Execute(command);
        }
    }
}

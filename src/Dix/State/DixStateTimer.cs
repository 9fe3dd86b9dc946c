using System.Runtime.InteropServices;

namespace TordeRio.Dix.State
{
    /// <summary>
    /// Time since a state was entered, counted in DixEvents.TickResolution steps by the state's
    /// updates. SecTick is true on the update that crosses a whole second.
    /// </summary>
    [ComVisible(false)]
    public class DixStateTimer
    {
        private int milliSecValue;
        private bool secTick;
        private bool running;

        public DixStateTimer(DixState state)
        {
            ((IInternalAccessorDixState)state).AddStateTimer(this);
        }

        public int MilliSecValue
        {
            get { return milliSecValue; }
        }

        public bool SecTick
        {
            get { return secTick; }
        }

        public void EnterState()
        {
            Restart();
        }

        public void Restart()
        {
            milliSecValue = 0;
            secTick = false;
            running = true;
        }

        public void Stop()
        {
            secTick = false;
            running = false;
        }

        public void UpdateTimer()
        {
            secTick = false;
            if (!running)
            {
                return;
            }
            int before = milliSecValue;
            milliSecValue += DixEvents.TickResolution;
            secTick = milliSecValue / 1000 != before / 1000;
        }
    }
}

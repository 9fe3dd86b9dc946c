using System.Runtime.InteropServices;

namespace TordeRio.Dix.State
{
    /// <summary>
    /// Commands a state executes itself.
    /// </summary>
    [ComVisible(false)]
    public class StateCommandExecutorLogic
    {
        private DixState state;

        public StateCommandExecutorLogic(DixState state)
        {
            this.state = state;
        }
    }

    /// <summary>
    /// Form commands of a state; DixState tells it while Enter runs and lets it run delayed
    /// commands in UpdateState.
    /// </summary>
    [ComVisible(false)]
    public class DixStateFormCommandLogic
    {
        private DixState state;
        private bool enterStateActive;

        public DixStateFormCommandLogic(DixState state)
        {
            this.state = state;
        }

        public void EnterStateActive(bool active)
        {
            enterStateActive = active;
        }

        public void ExecuteDelayedFormCommandsInUpdateState()
        {
        }
    }
}

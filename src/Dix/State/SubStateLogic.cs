namespace TordeRio.Dix.State
{
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This class handles the logic for Substates.
    /// </summary>
    [ComVisible(false)]
    public class SubStateLogic
    {
        //------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="state">The current <see cref="DixState"/>.</param>
        public SubStateLogic(DixState state)
        {
            // The owning state is returned by every method, so handlers can chain the call as
            // their return value.
            this.state = state;
        }

        private DixState state;
        /// <summary>
        /// Set from DelayBeforeFirstSubStateInMs on Enter and from ContinueWith afterwards; zero
        /// means the sub-state runs on the first update.
        /// </summary>
        private int DelayBeforeNextSubStateInMs = 0;
        private DixStateTimer DelayBeforeNextSubStateTimer;
        /// <summary>
        /// Reset to false whenever a new sub-state is chosen, so the start line is logged once per
        /// sub-state.
        /// </summary>
        private bool LogSubStateStarted = false;
        private DixSubState CurrentSubState = null;

        /// <summary>
        /// Kept apart from CurrentSubState so each Enter starts over from this one, whatever
        /// ContinueWith chose last time.
        /// </summary>
        private DixSubState StartSubState = null;

        internal int DefaultDelayBeforeNextSubStateInMs { get; set; }
        internal int DelayBeforeFirstSubStateInMs { get; set; }

        //------------------------------------------------------
        /// <summary>
        /// This method is used to "start" a simple state logic.
        /// It will perform the <see cref="DixSubState"/> which is provided as parameter.
        /// </summary>
        /// <param name="subState">The Substate to perform after the start.</param>
        /// <param name="delayBeforeNextSubStateInMs">Optional: Is the delay (in ms) before the first SubState is performed. 
        /// If not provided, the last used delay will be used.</param>
        public void StartWith(DixSubState subState, int delayBeforeNextSubStateInMs = -1)
        {
            this.StartSubState = subState;

            // Zero or a negative value keeps the earlier first delay, so a first delay can never
            // be set back to zero through this method.
            if (delayBeforeNextSubStateInMs > 0)
            {
                this.DelayBeforeFirstSubStateInMs = delayBeforeNextSubStateInMs;
            }
        }

        //------------------------------------------------------
        /// <summary>
        /// Is called at the beginning of each <see cref="DixState"/> for handling SubStates and Delays.
        /// For each DixState it starts with the predefined <see cref="StartSubState"/>.
        /// The original StartSubState is set by method <see cref="StartWith(DixSubState, int)"/>.
        /// This method shal only be called from inside DixState base class.
        /// </summary>
        internal void Enter()
        {
            this.DelayBeforeNextSubStateInMs = this.DelayBeforeFirstSubStateInMs;
            this.LogSubStateStarted = false;
            // A new timer on every Enter makes the first delay count from entering the state, not
            // from an earlier run.
            this.DelayBeforeNextSubStateTimer = new DixStateTimer(this.state);
            this.CurrentSubState = this.StartSubState;
        }

        //------------------------------------------------------
        /// <summary>
        /// This method specifies which <see cref="DixSubState"/> shall be performed next.
        /// Use it only during the time a SubState of this DixState is performed and within this DixState.
        /// </summary>
        /// <param name="subState">The Substate to perform next.</param>
        /// <param name="delayBeforeNextSubStateInMs">Optional: Is the delay (in ms) before the next(!) SubState is performed. 
        /// If not provided, the default delay will be used for the next state.</param>
        /// <returns>Is the current <see cref="DixState"/>.</returns>
        public DixState ContinueWith(DixSubState subState, int delayBeforeNextSubStateInMs = -1)
        {
            // Null before any sub-state has been set; the finished line is written only when there
            // was one.
            if (null != this.CurrentSubState)
            {
                DIX.Log.WriteLine("SubState: " + this.CurrentSubState.Method.Name + " finished");
            }

            // Any negative value, not just the default -1, picks the default delay; zero is taken
            // as an explicit "no delay".
            if (delayBeforeNextSubStateInMs < 0)
            {
                this.DelayBeforeNextSubStateInMs = this.DefaultDelayBeforeNextSubStateInMs;
            }
            else
            {
                this.DelayBeforeNextSubStateInMs = delayBeforeNextSubStateInMs;
            }

            // Restarted here so the next delay counts from the switch. This uses the timer made in
            // Enter, so Enter must have run first.
            this.DelayBeforeNextSubStateTimer.Restart();

            this.LogSubStateStarted = false;
            this.CurrentSubState = subState;

            return this.state;
        }

        //------------------------------------------------------
        /// <summary>
        /// This method will perform the update of predefined <see cref="DixSubState"/> SubState.
        /// </summary>
        /// <returns>Is the current <see cref="DixState"/>.</returns>
        public DixState Update()
        {
            //This happens if no Substate is defined. Does nothing.
            if (null == this.CurrentSubState)
            {
                return this.state;
            }

            if (false == this.LogSubStateStarted)
            {
                this.LogSubStateStarted = true;
                if (0 == this.DelayBeforeNextSubStateInMs)
                {
                    DIX.Log.WriteLine("SubState: " + this.CurrentSubState.Method.Name + " started with no Delay");
                }
                else
                {
                    DIX.Log.WriteLine($"SubState: {this.CurrentSubState.Method.Name} started with Delay={DelayBeforeNextSubStateInMs}ms");
                }
            }

            // Example: a 500 ms delay with 50 ms updates holds the sub-state back for about ten
            // updates before it runs.
            if (this.DelayBeforeNextSubStateTimer.MilliSecValue < this.DelayBeforeNextSubStateInMs)
            {
                return this.state; //do nothing
            }

            // The sub-state's return value becomes the result, so it decides which state comes
            // next.
            return this.CurrentSubState();
        }
    }
}

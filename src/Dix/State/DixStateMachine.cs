using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Errors;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.State
{
    /// <summary>
    /// The states of a machine. Add chains a state behind the last chained one (StateNext and
    /// StatePrev); Add(state, false) only registers it, it is reached through links set by hand.
    /// </summary>
    [ComVisible(false)]
    public class DixStateList : List<DixState>
    {
        private DixStateMachine stateMachine;
        private DixState lastChainedState;

        internal DixStateList(DixStateMachine stateMachine)
        {
            this.stateMachine = stateMachine;
        }

        public new void Add(DixState state)
        {
            Add(state, true);
        }

        public void Add(DixState state, bool chain)
        {
            base.Add(state);
            ((IInternalAccessorDixState)state).MyStateMachine = stateMachine;
            if (chain)
            {
                if (lastChainedState != null)
                {
                    lastChainedState.StateNext = state;
                    state.StatePrev = lastChainedState;
                }
                lastChainedState = state;
            }
        }

        public DixState FirstState
        {
            get { return Count > 0 ? this[0] : null; }
        }
    }

    /// <summary>
    /// Runs its states one at a time: the context enters it once and updates it every tick. The
    /// state an update (or an Enter) returns is the next one; null ends the machine.
    /// </summary>
    [ComVisible(false)]
    public class DixStateMachine : IDixStateMachine
    {
        public DixStateList States;
        public DixState StartState;
        public IDixFatalError ExitError;
        public string ExitResult = "";

        private DixState currentState;
        private DixState embeddingState;
        private DixStateLogicContext stateContext;
        private DixStateServer stateServer = new DixStateServer();
        private bool aborted;
        private bool finished;

        public DixStateMachine()
        {
            States = new DixStateList(this);
        }

        /// <summary>
        /// Called once when the machine is started, before StartState is entered.
        /// </summary>
        public virtual void Enter()
        {
        }

        /// <summary>
        /// Ends the machine: at once when called from Enter, otherwise on the next update.
        /// </summary>
        public void AbortStatemachine()
        {
            aborted = true;
            if (currentState != null)
            {
                currentState.AbortStatemachine();
            }
        }

        public bool Finished()
        {
            return finished;
        }

        internal DixState CurrentState
        {
            get { return currentState; }
        }

        internal DixStateServer MyStateServer
        {
            get
            {
                if (embeddingState != null && embeddingState.MyStateMachine != null)
                {
                    return embeddingState.MyStateMachine.MyStateServer;
                }
                return stateServer;
            }
        }

        internal void SetEmbeddingState(DixState state)
        {
            embeddingState = state;
        }

        internal void EnterIntern(DixStateLogicContext stateContext)
        {
            this.stateContext = stateContext;
            aborted = false;
            finished = false;
            currentState = null;
            Enter();
            if (aborted)
            {
                finished = true;
                return;
            }
            EnterState(StartState, null);
        }

        internal void UpdateState(UpdateStateArgs args)
        {
            if (finished)
            {
                return;
            }
            if (aborted)
            {
                LeaveIntern();
                return;
            }
            DixState state = currentState;
            DixState next = ((IInternalAccessorDixState)state).UpdateStateIntern(args);
            if (next == state && !state.LeaveAndReenter)
            {
                return;
            }
            ((IInternalAccessorDixState)state).LeaveIntern();
            EnterState(next, state);
        }

        internal void LeaveIntern()
        {
            if (currentState != null)
            {
                ((IInternalAccessorDixState)currentState).LeaveIntern();
            }
            currentState = null;
            finished = true;
        }

        /// <summary>
        /// Enters next; while its Enter hands on to another state, that one is entered instead,
        /// with the handing state as its caller.
        /// </summary>
        private void EnterState(DixState next, DixState calling)
        {
            while (next != null)
            {
                if (calling != null && calling.Transitions != null && calling.Transitions.ContainsKey(next))
                {
                    calling.Transitions[next]();
                }
                ((IInternalAccessorDixState)next).StateCalling = calling;
                if (calling != null)
                {
                    ((IInternalAccessorDixState)calling).StateCalled = next;
                }
                DixState result = ((IInternalAccessorDixState)next).EnterIntern(stateContext);
                if (result == next)
                {
                    currentState = next;
                    return;
                }
                calling = next;
                next = result;
            }
            currentState = null;
            finished = true;
        }

        internal void HandleError(IDixFatalError error)
        {
            Trace.WriteLine("HandleError: " + error.GetFullErrorText(), "DixStateMachine");
            stateContext.SetFatalError(error);
        }

        internal void ShowError(IDixFatalError error)
        {
            Trace.WriteLine("ShowError: " + error.GetFullErrorText(), "DixStateMachine");
            stateContext.SetFatalError(error);
        }
    }
}

/*
 * A state in a state machine that can either wrap another state or host a nested state machine,
 * but never both. The machine-facing entry points reached through IInternalAccessorDixState are
 * EnterIntern once, UpdateStateIntern on each tick, and LeaveIntern at the end. Each one runs
 * bookkeeping for timers, counters, logging and the help soft key, then calls the virtual Enter,
 * UpdateState or Leave that subclasses override. Most properties read through MyState, which is
 * this state itself or the wrapped state, so a wrapper and its wrapped state share transition
 * targets, flags and the active form. The logic context is assigned only on EnterIntern, so
 * context-backed members throw until then.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.Interfaces.Errors;
using System.Collections;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Progress;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;

namespace TordeRio.Dix.State
{
	/// <summary>
	/// MyState im Konstruktor berücksichtigen, refactoring ist zu riskant !
	/// Summary description for DixState.
	/// </summary>
	[ComVisible(false)]
	public class DixState : IDixState,IInternalAccessorDixState
	{
		/// <summary>
		/// Set by LeaveAndReenterThisState and cleared again at the start of both EnterIntern and
		/// LeaveIntern.
		/// </summary>
		internal bool LeaveAndReenter = false;


        /// <summary>
        /// Created lazily by AddTransition and keyed by target state, so each target holds at most
        /// one delegate.
        /// </summary>
        internal Dictionary<DixState,StateTransitionDelegate> Transitions;
        private DixStateLogicContext stateContext;
		/// <summary>
		/// The backing field is assigned in EnterIntern, or copied in SetEmbeddedState when already
		/// set. Forms, Limits, Command, CurrentStateName and FormShowDelayTime all go through this
		/// getter and throw before the state is first entered.
		/// </summary>
		internal DixStateLogicContext StateContext
		{
			get
			{
				if (stateContext == null)
				{
					throw new Exception("DixStateLogicContext is not available in the constructor of a DixState");
				}
				else
				{
					return this.stateContext;
				}
			}
		}

        #region IInternalAccessorDixState members

        /// <summary>
        /// Explicit implementations expose the private lifecycle methods only to callers holding
        /// the IInternalAccessorDixState interface.
        /// </summary>
        DixState  IInternalAccessorDixState.EnterIntern(DixStateLogicContext stateContext)
        {
            return EnterIntern(stateContext);
        }

        DixState IInternalAccessorDixState.UpdateStateIntern(UpdateStateArgs args)
        {
            return UpdateStateIntern(args);
        }

        void IInternalAccessorDixState.LeaveIntern()
        {
            LeaveIntern();
        }

        DixState IInternalAccessorDixState.EmbeddingState
        {
            get
            {
                return EmbeddingState;
            }
            set
            {
                this.EmbeddingState = value;
            }
        }

		/// <summary>
		/// The setter writes both this state's field and MyState's field, and the getter reads
		/// MyState's. Without a wrapped state MyState is this, so both writes land on the same
		/// field.
		/// </summary>
		DixStateMachine IInternalAccessorDixState.MyStateMachine
		{
			set
			{
				m_MyStateMachine = value;
                MyState.m_MyStateMachine = value;
			}
			get
			{
				return MyState.m_MyStateMachine;
			}
		}

		/// <summary>
		/// StateCalling and StateCalled have no public setters; only this interface can set them,
		/// again on both this state and MyState.
		/// </summary>
		DixState IInternalAccessorDixState.StateCalling
		{
			set
			{
				this.m_StateCalling = value;
				this.MyState.m_StateCalling = value;
			}
			get
			{
				return MyState.m_StateCalling;
			}
		}

		DixState IInternalAccessorDixState.StateCalled
		{
			set
			{
				this.m_StateCalled = value;
				this.MyState.m_StateCalled = value;
			}
			get
			{
				return MyState.m_StateCalled;
			}
		}

		void IInternalAccessorDixState.AddStateTimer(DixStateTimer timer)
		{
			this.AddStateTimer(timer);
		}

		/// <summary>
		/// The DixStateCounter(DixState) constructor registers itself here, so the counter is
		/// started on enter, clocked on every update and stopped on leave.
		/// </summary>
		void IInternalAccessorDixState.AddStateCounter(DixStateCounter counter)
		{
			this.AddStateCounter(counter);
		}

		System.Type IInternalAccessorDixState.ActiveForm
		{
			get
			{
				return this.ActiveForm;
			}
		}


        #endregion


		/// <summary>
		/// Read from the default state context rather than this state's own context, so it works
		/// before EnterIntern.
		/// </summary>
		protected internal System.Type EmptyStateForm
		{
			get
			{
				return DIX.StateLogic.defaultStateContext.FormManager.FormContainer.GetEmptyStateFormType();
			}
		}
		protected internal System.Type EmptyWPFStateForm
		{
			get
			{
				return DIX.StateLogic.defaultStateContext.FormManager.FormContainer.GetEmptyStateFormType();
			}
		}

		/// <summary>
		/// Name
		/// </summary>
		private string name = "";
		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// StateId
		/// </summary>
		private object m_StateId = DixStates.None;

		/// <summary>
		/// FirstEnter
		/// </summary>
		private bool m_FirstEnter = true;

		/// <summary>
		/// FirstLeave
		/// </summary>
		private bool m_FirstLeave = true;
		
		/// <summary>
		/// m_StateResult
		/// </summary>
		private DixStateResult m_StateResult = DixStateResult.None;



		/// <summary>
		/// MyState
		/// </summary>
		private DixState MyState;

		/// <summary>
		/// sind wir ein eingebetteter zustandsautomat ?
		/// </summary>
		/// <returns></returns>
		private bool AmIAnEmbeddedState() { return (m_EmbeddingState != null); }
		
		/// <summary>
		/// DixState
		/// </summary>
		public DixState()
		{
			// MyState must be set before Init and SetEmbeddedState, because SetEmbeddedState reads
			// StateNext and similar properties through MyState.
			MyState = this;

			Init();
		}

		/// <summary>
		/// DixState
		/// </summary>
		public DixState( IDixState embeddedState)
		{
			MyState = this;

			Init( );

			// Throws on null or on an IDixState that isn't a DixState; from here on MyState points
			// at the wrapped instance.
			SetEmbeddedState( embeddedState );
		}
		
		/// <summary>
		/// DixState
		/// </summary>
		public DixState(IDixStateMachine embeddedStateMachine)
		{
			MyState = this;

			Init();

			// Throws when sm isn't a DixStateMachine; the EmbeddedStateMachine setter then links
			// the machine back to this state.
			SetEmbeddedStateMachine( embeddedStateMachine );
		}

		/// <summary>
		/// Null when the form container doesn't implement IDixProgressDisplay, because of the as
		/// cast.
		/// </summary>
		public IDixProgressDisplay ProgressDisplay
		{
			get
			{
				return stateContext.FormManager.FormContainer as IDixProgressDisplay;
			}
		}

		/// <summary>
		/// The same global tick that DixStateCounter.Clock adds to its elapsed time on each update.
		/// </summary>
		protected int TickResolutionInMs
		{
			get
			{
				return DixEvents.TickResolution;
			}
		}

		public string CurrentStateName
		{
			get
			{
				return this.StateContext.CurrentStateName;
			}
			set
			{
				this.StateContext.CurrentStateName = value;
			}
		}
	

		/// <summary>
		/// Set on a wrapped state by SetEmbeddedState to point back at its wrapper. A non-null
		/// value makes AmIAnEmbeddedState true, which changes MyStateMachine lookup, StateResult
		/// propagation and nesting-level logging.
		/// </summary>
		private DixState m_EmbeddingState;
		/// <summary>
		/// EmbeddingState
		/// </summary>
		private DixState EmbeddingState
		{
			get
			{
				return m_EmbeddingState;
			}
			set
			{
				m_EmbeddingState = value;
			}
		}

		private DixStateLogEnabler m_LogEnabled;
		/// <summary>
		/// Read through MyState, so a wrapper uses the wrapped state's Enter and Leave log
		/// switches.
		/// </summary>
		private DixStateLogEnabler LogEnabled
		{
			get
			{
				return MyState.m_LogEnabled;
			}
			set
			{
				m_LogEnabled = value;
				MyState.m_LogEnabled = value;
			}
		}

		private DixState m_StateCalling;
		protected DixState StateCalling
		{
			get
			{
				return MyState.m_StateCalling;
			}
		}

		private DixState m_StateCalled;
		protected DixState StateCalled
		{
			get
			{
				return MyState.m_StateCalled;
			}
		}

		private DixState m_StateNext;
		/// <summary>
		/// StateNext, StatePrev, StateEsc, StateError, StateEnd and StateId all follow one pattern:
		/// the setter writes both fields and the getter reads MyState's.
		/// </summary>
		public DixState StateNext
		{
			get
			{
				return MyState.m_StateNext;
			}
			set
			{
				m_StateNext = value;
				MyState.m_StateNext = value;
			}
		}

		private DixState m_StatePrev;
		public DixState StatePrev
		{
			get
			{
				return MyState.m_StatePrev;
			}
			set
			{
				m_StatePrev = value;
				MyState.m_StatePrev = value;
			}
		}

		private DixState m_StateEsc;
		public DixState StateEsc
		{
			get
			{
				return MyState.m_StateEsc;
			}
			set
			{
				m_StateEsc = value;
				MyState.m_StateEsc = value;
			}
		}

		private DixState m_StateError;
		public DixState StateError
		{
			get
			{
				return MyState.m_StateError;
			}
			set
			{
				m_StateError = value;
				MyState.m_StateError = value;
			}
		}

		private DixState m_StateEnd;
		public DixState StateEnd {
			get
			{
				return MyState.m_StateEnd;
			}
			set
			{
				m_StateEnd = value;
				MyState.m_StateEnd = value;				
			}
		}

		/// <summary>
		/// Defaults to DixStates.None; UpdateStateIntern copies it into StateContext.ActiveState on
		/// every tick.
		/// </summary>
		public object StateId
		{
			get
			{
				return MyState.m_StateId;
			}
			set
			{
				m_StateId = value;
				MyState.m_StateId = value;
			}
		}

		private DixStateTimer m_StateTimer;
		/// <summary>
		/// Both timers are created in Init with this state as owner, but they are read through
		/// MyState, so a wrapper exposes the wrapped state's timers.
		/// </summary>
		public DixStateTimer StateTimer
		{
			get
			{
				return MyState.m_StateTimer;
			}
		}

		private DixStateCommandTimer m_Timer;
		public DixStateCommandTimer Timer
		{
			get
			{
				return MyState.m_Timer;
			}
		}

		private DixStateMachine m_MyStateMachine;
		

		/// <summary>
		/// Per-instance lists that are not routed through MyState. Entries get EnterState or Start
		/// only when Enter returns this, an update on every tick, and Stop on leave.
		/// </summary>
		private ArrayList m_StateTimers;
		private ArrayList m_StateCounters;

		private Type m_ActiveForm;

		/// <summary>
		/// Makes st the error state and points its Next, Prev and Esc back here, so any soft key
		/// pressed in the error state returns to this state.
		/// </summary>
		public void AddErrorHandler(DixState st){
			StateError = st;
			StateError.StateNext = this;
			StateError.StatePrev = this;
			StateError.StateEsc = this;
		}

		/// <summary>
		/// Both overloads record the outcome on the m_MyStateMachine field and return null, so a
		/// caller can write return ExitStateMachine(...).
		/// </summary>
		protected DixState ExitStateMachine(IDixFatalError fatalError){
			m_MyStateMachine.ExitError = fatalError;
			return null;
		}

		protected DixState ExitStateMachine(string exitResult){
			m_MyStateMachine.ExitResult = exitResult;
			return null;
		}

		/// <summary>
		/// The setter also writes the wrapper's field when this is a wrapped state, so a result set
		/// inside the wrapped state is visible to its wrapper. EnterIntern resets the result to
		/// None.
		/// </summary>
		public DixStateResult StateResult 
		{
			get 
			{
				return MyState.m_StateResult ;
			}
			set 
			{
				m_StateResult = value;
				MyState.m_StateResult = value;

				if (EmbeddingState != null)
				{
					EmbeddingState.m_StateResult = value;
				}
			}
		}

		/// <summary>
		/// A wrapped state asks its wrapper, recursively, so a chain of wrappers resolves to the
		/// machine set on the outermost one.
		/// </summary>
		public DixStateMachine MyStateMachine 
		{
			set  {
				m_MyStateMachine = value;
				MyState.m_MyStateMachine = value;
			}
			get {
				if (AmIAnEmbeddedState() == true)
				{
					return EmbeddingState.MyStateMachine;
				}
				else
				{
					return m_MyStateMachine ;
				}
			}
		}

		public bool FirstEnter
		{
			get
			{
				return MyState.m_FirstEnter;
			}
			set
			{
				m_FirstEnter = value;
				MyState.m_FirstEnter = value;
			}
		}

		public bool FirstLeave
		{
			get
			{
				return MyState.m_FirstLeave;
			}
			set
			{
				m_FirstLeave = value;
				MyState.m_FirstLeave = value;
			}
		}

		protected IDixFatalError m_ErrorToHandle;
		/// <summary>
		/// Read from this instance only; the setter forwards to the wrapped state when there is
		/// one. HandleError sets this on the error state, and LeaveIntern clears it.
		/// </summary>
		public IDixFatalError ErrorToHandle
		{
			get
			{
				return m_ErrorToHandle;
			}
			set
			{
				m_ErrorToHandle = value;
				if(m_HasEmbeddedState == true) {
					MyState.ErrorToHandle = value;
				}
			}
		}
		protected IDixFatalError m_ErrorToShow;
		public IDixFatalError ErrorToShow
		{
			get
			{
				return m_ErrorToShow;
			}
			set
			{
				m_ErrorToShow = value;
				if(m_HasEmbeddedState == true) {
					MyState.ErrorToShow = value;
				}
			}
		}

		/// <summary>
		/// mit den setzen des embedded State wird auch der embedded statemachine erzeugt.
		/// macht man irgendwas sollte man in eine exception laufen
		/// </summary>
		private DixStateMachine m_EmbeddedStateMachine;


		/// <summary>
		/// m_HasEmbeddedState
		/// </summary>
		private bool m_HasEmbeddedState = false;

		/// <summary>
		/// Setzt oder füllt den Embedded Statemachine
		/// </summary>
		public DixStateMachine EmbeddedStateMachine
		{
			set 
			{
				// A wrapped state and an embedded machine exclude each other; SetEmbeddedState
				// checks the opposite direction.
				if (m_HasEmbeddedState == true)
					throw new Exception("this state has an embeeded state: you cannot use an embedded statemachine on an embedding state!");
				

				m_EmbeddedStateMachine = value;

				if (m_EmbeddedStateMachine != null)
				{
					//damit werden insbesondere auch die States des Machines richtig behandelt.
					m_EmbeddedStateMachine.SetEmbeddingState(this);
				}
			}
			get 
			{
				return m_EmbeddedStateMachine;
			}
		}

		/// <summary>
		/// Returns this so an Enter or UpdateState override can write return
		/// LeaveAndReenterThisState().
		/// </summary>
		public DixState LeaveAndReenterThisState()
		{
			LeaveAndReenter = true;
			return this;
		}

		/// <summary>
		/// Der Einbettung eines IDixState
		/// </summary>
		/// <param name="embeddedState"></param>
		protected void SetEmbeddedState(IDixState embeddedState)
		{
			DixState stateNext_b,statePrev_b,stateEsc_b,stateError_b,stateCalling_b,stateEnd_b;
			
			//im konstruktor definierte States wegsichern
			stateNext_b = StateNext;
			statePrev_b = StatePrev;
			stateEsc_b  = StateEsc;
			stateError_b= StateError;
			stateCalling_b = StateCalling;
			stateEnd_b = StateEnd;
			
			// The checks run after the backup, so a failing call leaves every field untouched.
			if (embeddedState == null)
				throw new Exception("the embedded state must not be null!");
			if (m_EmbeddedStateMachine != null)
				throw new Exception("this state has an embeeded state machine: you cannot use an embedded state on a state with an embedded state machine!");

			if (!(embeddedState is DixState))
				throw new Exception("interface IDixState of " + embeddedState.ToString() + " does not represent a DixState");
			
			// From here on, every MyState-routed property reads and writes the wrapped instance;
			// this state's own fields still hold the backed-up values.
			m_HasEmbeddedState = true;

			MyState = embeddedState as DixState;

			//anzeigendes formular auf das des embedded zustands setzen
			m_ActiveForm = MyState.ActiveForm ;

			//den embedded State über den laufenden Zustand informieren
			MyState.EmbeddingState = this;

			//im konstruktor definierte States bleiben unverändert
			MyState.StateNext = stateNext_b;
			// The wrapper's targets are copied onto the wrapped state. m_StateCalling is written
			// directly because StateCalling has no public setter.
			MyState.StatePrev = statePrev_b;
			MyState.StateEsc = stateEsc_b;
			MyState.StateError = stateError_b;
			MyState.StateEnd = stateEnd_b;
			MyState.m_StateCalling = stateCalling_b;


			// When the context isn't set yet, the wrapped state receives it later, because Enter
			// passes stateContext to its EnterIntern.
			if (stateContext != null)
			{
				MyState.stateContext = this.stateContext;
			}
		}

		/// <summary>
		/// Der Einbettung eines IDixStateMachine
		/// </summary>
		/// <param name="sm"></param>
		protected void SetEmbeddedStateMachine(IDixStateMachine sm)
		{
			if (!(sm is DixStateMachine))
				throw new Exception("interface IDixStateMachine of " + sm.ToString() + " does not represent a DixStateMachine");
			this.EmbeddedStateMachine = sm as DixStateMachine;
		}

		/// <summary>
		/// Init
		/// </summary>
		private void Init()
		{
			// Runs for every instance, wrappers included, although a wrapper's getters return the
			// wrapped state's timer, command timer and log enabler.
			m_StateTimers = new ArrayList();
			m_Timer = new DixStateCommandTimer(this);
			m_StateCounters = new ArrayList();
			m_LogEnabled = new DixStateLogEnabler();
			m_StateTimer = new DixStateTimer(this);

			m_FirstEnter = true;
		    m_FirstLeave = true;
		}

		/// <summary>
		/// Null when no machine is reachable through MyStateMachine.
		/// </summary>
		internal DixStateServer MyStateServer
		{
			get
			{
				if (MyState.MyStateMachine == null) { return null; }
				return MyState.MyStateMachine.MyStateServer;
			}
		}

		public Type ActiveForm
		{
			set
			{
                // When form logging is on, the trace shows the form type first and the state type
                // second, with "null" for a cleared form.
                if (DIX.Config.LogDixStateForm)
                {
                    string name = "";
                    if (value == null)
                    {
                        name = "null";
                    }
                    else
                    {
                        name = value.ToString();
                    }
                    Trace.WriteLine(string.Format("ActiveForm={1} {0}",GetType().ToString(),name),"DixState");
                }
				// Stored on MyState, so setting the form on a wrapper changes the form of the
				// wrapped state.
				MyState.m_ActiveForm = value;
			}
			get
			{
				return MyState.m_ActiveForm;
			}
		}

		protected DixFormData Forms
		{
			get
			{
				return StateContext.Forms;
			}
		}
		
		protected DixMeasureLimitsData Limits
		{
			get
			{
				return StateContext.Limits;
			}
		}
		
		public int FormShowDelayTime
		{
			set
			{
				StateContext.FormShowDelayTime = value;
			}
			get
			{
				return StateContext.FormShowDelayTime;
			}
		}

		/// <summary>
		/// This sets the next state to be the StateError.
		/// </summary>
		/// <param name="error"></param>
		protected DixState HandleError(IDixFatalError error)
		{
			// With no error state, the error goes to the machine, which also records it as
			// ExitError, and null is returned. Otherwise the error is stored on the error state,
			// which is returned as the next state. ShowError follows the same split but sets no
			// ExitError.
			if (this.StateError == null)
			{
				if (this.MyStateMachine != null)
				{
					this.MyStateMachine.HandleError(error);
					this.MyStateMachine.ExitError = error;
				}
			}
			else
			{
				this.StateError.ErrorToHandle = error;
			}

			return StateError;
		}

		protected DixState ShowError(IDixFatalError error)
		{
			if (this.StateError == null)
			{
				if (this.MyStateMachine != null)
				{
					this.MyStateMachine.ShowError(error);
				}
			}
			else
			{
				this.StateError.ErrorToShow= error;
			}

			return StateError;
		}	

		/// <summary>
		/// Delegates to the context, so it throws before the first EnterIntern.
		/// </summary>
		protected void SetFatalError(IDixFatalError info)
		{

			StateContext.SetFatalError(info);
		}

		/// <summary>
		/// Uses the previous command: "Prev" returns StatePrev, "Esc" returns StateEsc, and "Next",
		/// empty or any other value returns StateNext.
		/// </summary>
		protected DixState CheckSoftKeysLastCommand()
		{
			switch (StateContext.Command.LastCommand)
			{
				case "Prev":
					return StatePrev;
				case "Esc":
					return StateEsc;
				case "Next":
					return StateNext;
				default:
					return StateNext;
			}
		}
		/// <summary>
		/// Uses the current command, and unknown values keep this state. For example, "Esc" returns
		/// StateEsc, while "Foo" returns this, so the machine stays put.
		/// </summary>
		protected DixState CheckSoftKeys()
		{
			DixState state = this;
			switch (StateContext.Command.Value)
			{
				case "Next":
					state = StateNext;
					break;
				case "Prev":
					state = StatePrev;
					break;
				case "Esc":
					state = StateEsc;
					break;
			}
			return state;
		}

		/// <summary>
		/// Command
		/// </summary>
		protected DixStateCommand Command
		{
			get
			{
				return StateContext.Command;
			}
		}

		/// <summary>
		/// Internal access to the protected Command property, subject to the same context
		/// requirement.
		/// </summary>
		internal DixStateCommand GetCommand()
		{
            return Command;
		}

		private DixStateParams m_StateParams;
		/// <summary>
		/// Unlike the other pass-through properties, the setter writes only MyState's field.
		/// </summary>
		public DixStateParams StateParams
		{
			get
			{
				return MyState.m_StateParams;
			}
			set
			{
				MyState.m_StateParams = value;
			}
		}

		/// <summary>
		/// UpdateState
		/// </summary>
		/// <param name="args"></param>
		private DixState UpdateStateIntern(UpdateStateArgs args)
		{
            // The tick order is: publish the active id, then run timers, the command timer,
            // counters and the embedded machine, then logging and the help key, and only then the
            // virtual UpdateState that picks the next state.
            StateContext.ActiveState = this.StateId;

			foreach (DixStateTimer t in m_StateTimers)
			{
				t.UpdateTimer();
			}

			//neuer timer dies ist wichtig damit auch state unabhängig automatisch weiterschalten
			m_Timer.UpdateTimer();
			// A finished command timer with an empty command fires nothing.
			if ( m_Timer.IsFinished() && m_Timer.Command.Length > 0)
			{
				m_Timer.FireCommand();
			}

			foreach ( DixStateCounter c in this.m_StateCounters)
			{
				c.Clock();
			}

			// Runs before UpdateState, so the Finished check in the base UpdateState sees this
			// tick's outcome.
			if (EmbeddedStateMachine != null)
				EmbeddedStateMachine.UpdateState(args);

            if (DIX.Config.LogDixStateUpdateState)
            {
                Trace.WriteLine($"{GetStateContextLogPrefix()}[{CurrentNestingLevel}] UpdateState, State: {GetStateLogName()}", "DixState");
            }

			ManageHelpButton();
            return this.UpdateState(args);
		}

		/// <summary>
		/// Joins the type name and the value text; for example, an enum value Red of type Color
		/// gives "Color.Red".
		/// </summary>
		public static string GetName(object en)
		{
			return en.GetType().Name + "." + en;
		}

        private string GetStateContextLogPrefix()
        {
            // Empty before the context is assigned, so log lines written earlier carry no prefix.
            if (stateContext == null) { return ""; }
            return stateContext.LogPrefix;
        }


        public virtual string GetStateLogName()
        {

            string typeString = GetType().FullName;
            if (typeString.StartsWith("TordeRio.Dix."))
            {
                // Cuts 11 characters, one less than the 12-character prefix, so the result keeps
                // the leading dot, e.g. "TordeRio.Dix.A.B" becomes ".A.B".
                typeString = typeString.Substring(11);
            }
            // A non-empty Name is appended, for example ".A.B, Foo".
            if(Name.Length > 0)
            {
                typeString = typeString +  ", " + Name;
            }
            return typeString;
        }



        /// <summary>
        /// Held on the state server and 0 without one, in which case the setter has no effect. Only
        /// top-level states change it, and only while Enter logging is on: up on Enter, down on
        /// Leave or on leaving within Enter.
        /// </summary>
        private int CurrentNestingLevel
        {
            get
            {
                if (MyStateServer != null)
                {
                    return MyStateServer.CurrentNestingLevel;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (MyStateServer != null)
                {
                    MyStateServer.CurrentNestingLevel = value;
                }
            }
        }
    
		/// <summary>
		/// EnterIntern
		/// </summary>
		private DixState EnterIntern(DixStateLogicContext stateContext)
		{
			// The context must be stored before FormShowDelayTime is written, because that setter
			// goes through StateContext.
			LeaveAndReenter = false;

			this.stateContext = stateContext;
			StateResult = DixStateResult.None;	
			FormShowDelayTime = 0;

			if (LogEnabled.Enter)
			{
			  if(this.AmIAnEmbeddedState())
                {

                    Trace.WriteLine($"{GetStateContextLogPrefix()}[{CurrentNestingLevel}] Enter, Embedded State: {GetStateLogName()}", "DixState");

                    CurrentStateName = GetStateLogName();
                }
                else
                {

					// The prefix increment logs the new level; for example, level 2 is logged as
					// [3].
					Trace.WriteLine($"{GetStateContextLogPrefix()}[{++CurrentNestingLevel}] Enter, State: {GetStateLogName()}", "DixState");


                    CurrentStateName = GetStateLogName();

                }
            }

            if (MyStateServer != null)
            {
                MyStateServer.FireStateChanged(this);
            }

            // When this state wraps another, the wrapped state's own EnterIntern runs later inside
            // Enter and replaces this value, so the innermost state ends up current.
            DixStateServer.CurrentState = this;

            bool hasOwnLogic = false;


            //stop a running timer
            m_Timer.Clear();

            // These helpers take part only after a subclass has created them through the lazy
            // FormCommands and SubStates properties. EnterStateActive(true) and
            // EnterStateActive(false) bracket the Enter call.
            formCommands?.EnterStateActive(true);
            subStates?.Enter();


			DixState result = Enter();

            formCommands?.EnterStateActive(false);

            // Cleared after the first Enter even when that Enter leaves early.
            FirstEnter = false;


			//stop directly when the leave was called within the enter. It makes no sense 
			//to invoke the rest of this method because it sets the and overrules the 
			//the result from the enter method
			if (result != this) 
			{ 
				// The early return skips starting timers and counters and entering the embedded
				// machine. The postfix decrement logs the old level, then lowers it.
				if (LogEnabled.Enter)
				{
                  if(this.AmIAnEmbeddedState())
                    {
						Trace.WriteLine($"{GetStateContextLogPrefix()}[{CurrentNestingLevel}] Left within Enter, Embedded State: {GetStateLogName()}", "DixState");
					}
                    else
                    {
						Trace.WriteLine($"{GetStateContextLogPrefix()}[{CurrentNestingLevel--}] Left within Enter, State: {GetStateLogName()}", "DixState");
					}
				}

				return result; 
			}


			// Reached only when Enter returned this.
			foreach(DixStateTimer t in m_StateTimers)
			{
				t.EnterState();
			}

			foreach(DixStateCounter c in m_StateCounters)
			{
				c.Start();
			}

            if (!hasOwnLogic && EmbeddedStateMachine != null)
            {
                EmbeddedStateMachine.EnterIntern(this.stateContext);
            }

            ManageHelpButton();


            return this;
		}
	

		/// <summary>
		/// LeaveIntern
		/// </summary>
		private void LeaveIntern()
		{
			// Teardown runs from the inside out: first the embedded machine, then logging, then
			// stopping timers and counters, then the virtual Leave, which also leaves the wrapped
			// state, and finally the error fields are cleared.
			LeaveAndReenter = false;
			if (EmbeddedStateMachine != null) 
				EmbeddedStateMachine.LeaveIntern();
				
			if (LogEnabled.Leave)
				if(this.AmIAnEmbeddedState())
                {
					Trace.WriteLine($"{GetStateContextLogPrefix()}[{CurrentNestingLevel}] Leave, Embedded State: {GetStateLogName()}", "DixState");
				}
                else
                {
					Trace.WriteLine($"{GetStateContextLogPrefix()}[{CurrentNestingLevel--}] Leave, State: {GetStateLogName()}", "DixState");
				}

			foreach(DixStateTimer t in m_StateTimers)
			{
				t.Stop();
			}

			foreach(DixStateCounter c in m_StateCounters)
			{
				c.Stop();
			}

			Leave();

			FirstLeave = false;
		
			// Through the setters, this also clears the wrapped state's error fields.
			ErrorToHandle = null;
			ErrorToShow = null;
		}


		/// <summary>
		/// UpdateState
		/// </summary>
		/// <param name="args"></param>
		public virtual DixState UpdateState(UpdateStateArgs args)
		{
			// Overrides need to call this base version to keep wrapped-state and embedded-machine
			// handling. The wrapped state's answer "stay" (MyState) becomes this, so the machine
			// keeps the wrapper as the current state.
			formCommands?.ExecuteDelayedFormCommandsInUpdateState();
			if (m_HasEmbeddedState == true)
			{
				DixState newState = MyState.UpdateStateIntern(args);
				if (newState == MyState)
				{
					return this;
				}
				else
				{
					return newState;
				}
			}
			else
			{
				// A finished embedded machine makes this state return null; otherwise the state
				// stays current.
				if (EmbeddedStateMachine != null && EmbeddedStateMachine.Finished() == true)
				{
				  return null;
				}
				else
				{
					return this;
				}
			}
			
		}

		/// <summary>
		/// Enter
		/// </summary>
		public virtual DixState Enter()
		{
			// The wrapped state is entered here with this state's context, and its "stay" answer
			// is again translated into this.
			if (m_HasEmbeddedState == true)
			{
				DixState newState = MyState.EnterIntern(stateContext);
				if (newState == MyState)
				{
					return this;
				}
				else
				{
					return newState;
				}
			}
			else
			{
				return this;
			}
		}

		/// <summary>
		/// Leave
		/// </summary>
		public virtual void Leave()
		{
			if (m_HasEmbeddedState == true)
			{
				MyState.LeaveIntern();
			}
			
			// ResetHelpID goes through Forms, so Leave needs the context to be set.
			ResetHelpID();
		}

		private void AddStateTimer( DixStateTimer timer )
		{
			m_StateTimers.Add(timer);
		}

		private void AddStateCounter(DixStateCounter counter)
		{
			m_StateCounters.Add(counter);
		}

		/// <summary>
		/// SkipState
		/// </summary>
		/// <returns></returns>
		protected DixState SkipState()
		{
			// Without a caller, the skip goes forward. When the caller is StateNext, the user came
			// back from the next state, so the skip continues backwards to StatePrev; otherwise it
			// goes to StateNext.
			if (StateCalling == null)
			{
				return StateNext;
			}
			else if (StateCalling == StateNext)
			{
				return StatePrev;
			}
			else
			{
				return StateNext ;
			}
		}


		protected string GetHelpIdForCurrentState
		{
			get
			{
				string staticPart = "TordeRio.Dix.";
				// Module name without its last three characters, e.g. "TordeRio.Dix.X.dll" gives
				// "TordeRio.Dix.X." and type "TordeRio.Dix.X.A.B" gives help id "X.Help.A.B".
				string fixPart = GetType().Module.Name.Remove(GetType().Module.Name.Length - 3, 3);
				string helpFix = "Help.";
				// Requires the full type name to start with the module-derived prefix and to be at
				// least as long as it; otherwise Substring throws or returns unrelated text.
				string transitPart = GetType().FullName.Substring(fixPart.Length, this.GetType().FullName.Length - fixPart.Length); //.FrmInfoDCap.FrmInfoDCapState"
				string res = fixPart + helpFix + transitPart; //= "StateMachine.Help.Layout.FrmInfoDCap.Scatter.ScatterFieldOperation"
				if (res.StartsWith(staticPart)) 				
				{
					res= res.Substring(staticPart.Length, res.Length - staticPart.Length);
				}
				return res;
			}
		}

		/// <summary>
		/// For module "TordeRio.Dix.X.dll" this gives "X". The component name inside the resource
		/// directory path is replaced by "X", and Help\ is appended.
		/// </summary>
		private string GetBaseHrefForCurrentState
		{
			get
			{
				string module = this.GetType().Module.Name;
				module = module.Replace(".dll", "");
				module = module.Replace("TordeRio.Dix.", "");
				return DIX.Component.Directories.ResourceFiles.Replace(DIX.Component.ComponentName, module) + @"Help\";
			}
		}

		protected void UseHelp()
		{
			SetHelpID(GetHelpIdForCurrentState, GetBaseHrefForCurrentState);
		}

		private void UseHelp(string BaseHref)
		{
			SetHelpID(GetHelpIdForCurrentState, BaseHref);
		}

		protected void SetHelpID(string ID_In)
		{
			SetHelpID(ID_In, GetBaseHrefForCurrentState);
		}

		/// <summary>
		/// sets the help id. The base halp id is: 
		/// [Moduletype][ModuleName]Help.[GlobalNamespace].[NamespaceParN].[NamespaceParN+1].[NamespaceParN+2].[YourClass].[YourOrdinator] 
		/// </summary>
		/// <param name="ID_In"></param>
		/// <param name="BaseDirectory"></param>
		protected void SetHelpID(string ID_In, string BaseDirectory)		{
			// Resetting first means an ID whose text is empty, or starts with "?-", leaves help
			// switched off.
			ResetHelpID();
			if (DIX.TextStore[ID_In] != "" && !DIX.TextStore[ID_In].StartsWith("?-")) {
				Forms.HelpID = ID_In;
				Forms.HelpBaseHref = BaseDirectory;
			}

		}

		protected void ResetHelpID()
		{
			Forms.HelpID="";
			Forms.HelpBaseHref="";
		}

		/// <summary>
		/// Runs at the end of every enter and update. A non-empty HelpID other than "NOHELPBUTTON"
		/// shows the key as "Help", an empty HelpID sets "None", and "NOHELPBUTTON" leaves the key
		/// as it is.
		/// </summary>
		private void ManageHelpButton()
		{
			if (Forms != null && Forms.SoftKeys != null && Forms.SoftKeys.Help != null)
			{
				if (Forms.HelpID != "" && Forms.HelpID != "NOHELPBUTTON" &&
					Forms.SoftKeys.Help.SoftKey != "Help")
				{
					Forms.SoftKeys.Help.SoftKey = "Help";
				}
				else if (Forms.HelpID == "" && Forms.SoftKeys.Help.SoftKey != "None")
				{
					Forms.SoftKeys.Help.SoftKey = "None";
				}
			}
		}

        public void AddTransition(DixState stateTo, StateTransitionDelegate transitionMethod)
        {

            if(Transitions == null)
            {
                Transitions = new Dictionary<DixState, StateTransitionDelegate>();
            }
            // A second transition to the same target throws instead of replacing the first.
            if(Transitions.ContainsKey(stateTo))
            {
                throw new Exception("ERROR: Its not allowed to add two transitions between same states");
            }

            Transitions.Add(stateTo,transitionMethod);

        }

		/// <summary>
		/// Forwards only to an embedded machine; with none, it does nothing, and a wrapped state is
		/// not touched.
		/// </summary>
		public void AbortStatemachine()
		{
			//Abort all embedded statemachines
			if (m_EmbeddedStateMachine != null)
			{
				m_EmbeddedStateMachine.AbortStatemachine();
			}

		}

		/// <summary>
		/// Each helper is created on first access. EnterIntern and UpdateState use the fields with
		/// ?., so a helper that was never accessed is skipped.
		/// </summary>
		protected StateCommandExecutorLogic StateCommands
		{
			get
			{
				if (stateCommands == null)
				{
					stateCommands = new StateCommandExecutorLogic(this);
				}
				return stateCommands;
			}
		}

		protected SubStateLogic SubStates
		{
			get
			{
				if (subStates == null)
				{
					subStates = new SubStateLogic(this);
				}
				return subStates;
			}
		}

		protected DixStateFormCommandLogic FormCommands
		{
			get
			{
				if (formCommands == null)
				{
					formCommands = new DixStateFormCommandLogic(this);
				}
				return formCommands;
			}
		}

		private StateCommandExecutorLogic stateCommands;
		private SubStateLogic subStates;
		private DixStateFormCommandLogic formCommands;
	}

}

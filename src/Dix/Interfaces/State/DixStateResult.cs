/*
 * Declares the public contracts of the state machine framework. They cover the DixStateResult
 * outcome enum, the logic that runs machines on ticks, and the contexts handed to states and
 * forms. They also cover the containers and form controls that show a state's user interface, plus
 * hooks for global state, user controls and adapters. IDixStateLogic exposes a default container
 * and a default context, and can create more containers through a factory set with
 * SetStateFormContainerFactory. Both containers and contexts offer StartStatemachine, and a
 * container also has an OnStatemachineExit event and a StatemachineExit method that takes a
 * DixStateResult.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TordeRio.Dix.Interfaces.State
{
	/// <summary>
	/// Unknown is pinned to 0 and so is the default; the rest count up in declared order, from None
	/// as 1 through Stop as 8.
	/// </summary>
	[ComVisible(false)]
	public enum DixStateResult
	{
	  Unknown = 0,
	  None, 
	  Next, 
	  Prev, 
	  Esc, 
	  Error,
	  Ok,
	  Skip,

	  /// <summary>
	  /// Stop state machine including all waiting actions
	  /// </summary>
	  Stop
	}

    /// <summary>
    /// IDixGlobalState and IStateLogicAdapter both declare UpdateState(UpdateStateArgs), so one
    /// class can implement both with a single method.
    /// </summary>
    [ComVisible(false)]
    public interface IDixGlobalState
    {
        void UpdateState(UpdateStateArgs args);
    }

    /// <summary>
    /// Has the same ExecuteCommand(string) shape as IDixStateCommandContext, but the two stay
    /// separate types, so implementing one does not satisfy the other.
    /// </summary>
    [ComVisible(false)]
    public interface IDixStateCommand
    {
        void ExecuteCommand(string command);
    }

    [ComVisible(false)]
    public interface IDixStateCommandContext
    {
        void ExecuteCommand(string cmd);
    }

    [ComVisible(false)]
    public interface IDixStateFormContainer
    {
        string ContainerName { get; set; }
        object Control { get; }
        void StartStatemachine(IDixStateMachine sm);
        void Close();
        event System.EventHandler<StatemachineExitEventArgs> OnStatemachineExit;
        Size DefaultFormSize { get; set; }
        /// <summary>
        /// BackgroundImage is write-only: there is no getter, so callers cannot read back the image
        /// they set.
        /// </summary>
        Image BackgroundImage { set; }
        void StatemachineExit(DixStateResult result);

        Image GetImageFromCurrentForm();
        void ShowControl(IDixStateFormControl activeFormControl);
        IDixStateFormControl CreateFormControlInstance(System.Type formType);

        System.Type GetEmptyStateFormType();
        void LogControlNames(IDixStateFormControl activeFormControl);
    }

    /// <summary>
    /// Container Factory should create a instance of a class that implements
    /// IDixStateFormContainer
    /// </summary>
    [ComVisible(false)]
    public interface IDixStateFormContainerFactory
    {
        /// <summary>
        /// Takes a logic context and an empty-state-form switch, and must return an object that
        /// implements IDixStateFormContainer.
        /// </summary>
        IDixStateFormContainer CreateStateFormContainer(IDixStateLogicContext stateContext, bool emptyStateFormEnabled);
    }

    /// <summary>
    /// a user control that could be placed in to the dix state form container
    /// its optional fpr each statemachine state
    /// </summary>
    [ComVisible(false)]
    public interface IDixStateFormControl
    {
        /// <summary>
        /// Control and ErrProvider are typed as object, so callers must cast them to the concrete
        /// UI types they expect.
        /// </summary>
        object Control { get; }
        string FormName { get; }
        object ErrProvider { get; }
        IDixStateLogicContext StateLogicContext { get; set; }
        void UpdateControls(UpdateControlArgs args);
        void UpdateText(UpdateTextArgs args);
        void Apply(ApplyArgs args);
        void HideControls();
        void SetControlFocus(bool ok);
        bool IsControlLoaded { get; }
    }

    [ComVisible(false)]
    public interface IDixStateLogic
    {
        void Start();

        /// <summary>
        /// Takes a StateLogStoppedHandler, the parameterless void delegate declared at the end of
        /// this namespace block.
        /// </summary>
        void Stop(StateLogStoppedHandler stoppedHandler);

        IDixStateFormContainer DefaultStateFormContainer { get; }

        IDixStateLogicContext DefaultStateLogicContext { get; }

        IDixStateFormContainer CreateAdditionalStateFormContainer();

        /// <summary>
        /// The bool overload carries the same emptyStateFormEnabled choice as the factory's
        /// parameter; the parameterless overload offers no such choice.
        /// </summary>
        IDixStateFormContainer CreateAdditionalStateFormContainer(bool emptyStateFormEnabled);

        /// <summary>
        /// Returns an IDixStateLogicContext; RemoveBackgroundStateMachine takes the same machine
        /// object back.
        /// </summary>
        IDixStateLogicContext RunBackgroundStateMachine(IDixStateMachine backGroundStateMachine);

        void RemoveBackgroundStateMachine(IDixStateMachine backGroundStateMachine);

        /// <summary>
        /// add global timers and counters
        /// </summary>
        void AddGlobalState(IDixGlobalState state, string name);

        void RemoveGlobalState(IDixGlobalState state);
        void AddGlobalStateUserControl(IDixStateUserControl userControl);
        void RemoveGlobalStateUserControl(IDixStateUserControl userControl);

        bool UpdateNumOuts { get; }

        int TickResolutionInMs
        {
            get;
        }

        void PauseStateTick(bool pause);
        void SettingsChanged();
        void LanguageChanged();


        void SetStateFormContainerFactory(IDixStateFormContainerFactory factory);


    }

    [ComVisible(false)]
    public interface IDixStateLogicContext
    {
        int CurrentTickNumber { get; }
        bool CurrentFlashStateChanged { get; }
        bool CurrentFlashState { get; }
        bool UpdateNumOuts { get; }
        /// <summary>
        /// The params array lets callers list zero or more strings inline, for example
        /// ExecuteStateCommandWithParameters(cmd, a, b).
        /// </summary>
        void ExecuteStateCommandWithParameters(string command, params string[] parameters);
        void ExecuteStateCommand(string command);
        void ExecuteStateCommand(string command, string context);
        void ExecuteFormCommand(string command);
        int CalculateMsFromTicks(int tickCount);
        /// <summary>
        /// The class constraint limits T to reference types.
        /// </summary>
        T GetFormData<T>() where T : class;
        System.Drawing.Image LastStateFormControlImage { get; }
        int FormShowDelayTime { get; }
        bool IsStateMachineRunning();
        IDixStateMachine CurrentStateMachine { get; }
        int ActiveFormShowTicks { get; }
        string ActiveFormName { get; }
        IDixStateFormControl ActiveFormControl { get; }
        void StartStatemachine(IDixStateMachine sm);
        void CloseStateFormContainer(IDixStateFormContainer container);
        void SetProgress(int percent, string msg);
        void AddStateLogicAdapter(IStateLogicAdapter adapter);
    }

    /// <summary>
    /// Interface to implement an user control that can always show in a form container
    /// independend from StateMachine state
    /// </summary>
    [ComVisible(false)]
    public interface IDixStateUserControl
    {
        /// <summary>
        /// called cyclically from statemachine
        /// implement here the update 
        /// </summary>
        void UpdateControls(UpdateControlArgs args);
    }

    [ComVisible(false)]
    public interface IStateLogicAdapter
    {
        void UpdateState(UpdateStateArgs args);
    }

    [ComVisible(false)]
    public enum StateFormContainerType
    {
        /// <summary>
        /// WinForms is 0 and the default, followed by WPF as 1 and WebForms as 2.
        /// </summary>
        WinForms,
        WPF,
        WebForms
    }

    /// <summary>
    /// Takes no arguments and returns nothing; IDixStateLogic.Stop receives one of these.
    /// </summary>
    [ComVisible(false)]
    public delegate void StateLogStoppedHandler();
}

/*
 * Ties a state machine, its page container and a WinForms timer together. StartStatemachine stores
 * the machine and starts the timer. Each Timer_Tick enters or updates the machine and then the
 * registered adapters. It takes the tick's result from ExitError or Command and resets Command.
 * Then it either stops the timer and reports the result to the container once the machine has
 * finished, or lets FormManager update the page. Values such as the flash state are computed from
 * the tick counter.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces.Errors;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.State
{
    /// <summary>
    /// Runs one state machine in one form container: a WinForms timer ticks the machine every
    /// DixEvents.TickResolution ms on the UI thread, then the form manager updates the page. Holds
    /// what the states and pages share: the command, the form data and the limits.
    /// </summary>
    [ComVisible(false)]
    public class DixStateLogicContext : IDixStateLogicContext
    {
        public DixStateFormManager FormManager;
        public DixStateCommand Command;
        public DixFormData Forms = new DixFormData();
        public DixMeasureLimitsData Limits = new DixMeasureLimitsData();
        public DixEvents Events = new DixEvents();
        public string CurrentStateName = "";
        public object ActiveState;
        public string LogPrefix = "";
        public int Priority;

        private int formShowDelayTime;
        private int tickNumber;
        private bool stateMachineEntered;
        private DixStateMachine stateMachine;
        private List<IStateLogicAdapter> stateLogicAdapters = new List<IStateLogicAdapter>();
        private System.Windows.Forms.Timer timer;

        /// <summary>
        /// The container is made through the factory; it already uses this context while it is
        /// built (its first ShowControl reads FormShowDelayTime).
        /// </summary>
        public DixStateLogicContext(IDixStateFormContainerFactory containerFactory, bool emptyStateFormEnabled)
        {
            // The first context constructed in the process becomes DixStateLogic's default
            // context; later ones leave it as it is.
            if (DIX.StateLogic.defaultStateContext == null)
            {
                DIX.StateLogic.defaultStateContext = this;
            }
            // Command and FormManager are created before the container factory is called, because
            // the factory receives this context while FormContainer is still unset.
            Command = new DixStateCommand(this);
            FormManager = new DixStateFormManager(this);
            FormManager.FormContainer = containerFactory.CreateStateFormContainer(this, emptyStateFormEnabled);
            timer = new System.Windows.Forms.Timer();
            timer.Interval = DixEvents.TickResolution;
            // The interval equals the tick length, so CalculateMsFromTicks converts ticks to
            // milliseconds; only StartStatemachine starts the timer.
            timer.Tick += new System.EventHandler(Timer_Tick);
        }

        public int FormShowDelayTime
        {
            get { return formShowDelayTime; }
            set { formShowDelayTime = value; }
        }

        public void SetFatalError(IDixFatalError info)
        {
            Trace.WriteLine(LogPrefix + "Fatal error: " + info.GetFullErrorText(), "DixState");
        }

        /// <summary>
        /// The machine is entered on the first tick, so its first state runs inside the message loop.
        /// </summary>
        public void StartStatemachine(IDixStateMachine sm)
        {
            Trace.WriteLine(LogPrefix + "StartStatemachine " + sm.ToString(), "DixState");
            stateMachine = (DixStateMachine)sm;
            // Clearing the flag and the counter makes the next tick enter the machine again, so a
            // new machine can be started on the same context.
            stateMachineEntered = false;
            tickNumber = 0;
            timer.Start();
        }

        private void Timer_Tick(object sender, System.EventArgs e)
        {
            // The counter reaches 1 on the first tick after StartStatemachine, so
            // CurrentTickNumber is 1 while the machine is being entered.
            tickNumber++;
            UpdateStateArgs args = new UpdateStateArgs();
            if (!stateMachineEntered)
            {
                stateMachineEntered = true;
                stateMachine.EnterIntern(this);
            }
            else
            {
                stateMachine.UpdateState(args);
            }
            foreach (IStateLogicAdapter adapter in stateLogicAdapters)
            {
                adapter.UpdateState(args);
            }

            // An ExitError on the machine overrides whatever result the command holds. The command
            // is reset on every tick, so each tick reads only what was set since the previous
            // reset.
            DixStateResult result = stateMachine.ExitError != null ? DixStateResult.Error : Command.GetStateResult();
            Command.Reset();
            // A finished machine gets no further page update; the container learns the result
            // through StatemachineExit instead.
            if (stateMachine.Finished())
            {
                timer.Stop();
                Trace.WriteLine(LogPrefix + "Statemachine finished: " + result, "DixState");
                FormManager.FormContainer.StatemachineExit(result);
                return;
            }
            FormManager.UpdateForms(args);
        }

        #region IDixStateLogicContext
        public int CurrentTickNumber { get { return tickNumber; } }

        /// <summary>
        /// The flash state toggles every second.
        /// </summary>
        public bool CurrentFlashState { get { return (CalculateMsFromTicks(tickNumber) / 1000) % 2 == 1; } }

        /// <summary>
        /// True on the first tick of each second. With 50 ms ticks, tick 20 gives 1000 ms and 1000
        /// % 1000 = 0 &lt; 50, so it is true; tick 21 gives 1050 ms and 50 is not below 50.
        /// </summary>
        public bool CurrentFlashStateChanged { get { return CalculateMsFromTicks(tickNumber) % 1000 < DixEvents.TickResolution; } }

        public bool UpdateNumOuts { get { return false; } }

        public void ExecuteStateCommandWithParameters(string command, params string[] parameters)
        {
            // Command and parameters become one string: "Start" with "a" and "b" gives "Start
            // a;b"; with no parameters a trailing space remains.
            Command.ExecuteUserInput(command + " " + string.Join(";", parameters));
        }

        public void ExecuteStateCommand(string command)
        {
            Command.ExecuteUserInput(command);
        }

        public void ExecuteStateCommand(string command, string context)
        {
            Command.Execute(command, context);
        }

        public void ExecuteFormCommand(string command)
        {
            Command.ExecuteUserInput(command);
        }

        public int CalculateMsFromTicks(int tickCount)
        {
            return tickCount * DixEvents.TickResolution;
        }

        public T GetFormData<T>() where T : class
        {
            // Returns the shared DixFormData when it can be cast to T, otherwise null.
            return Forms as T;
        }

        public Image LastStateFormControlImage
        {
            get { return FormManager.FormContainer.GetImageFromCurrentForm(); }
        }

        public bool IsStateMachineRunning()
        {
            return stateMachine != null && !stateMachine.Finished();
        }

        public IDixStateMachine CurrentStateMachine { get { return stateMachine; } }

        public int ActiveFormShowTicks { get { return FormManager.ActiveFormShowTicks; } }

        public string ActiveFormName
        {
            get { return FormManager.ActiveFormControl == null ? "" : FormManager.ActiveFormControl.FormName; }
        }

        public IDixStateFormControl ActiveFormControl { get { return FormManager.ActiveFormControl; } }

        public void CloseStateFormContainer(IDixStateFormContainer container)
        {
            // The timer is stopped before the container closes, so no later tick reaches the
            // machine or the page.
            timer.Stop();
            container.Close();
        }

        public void SetProgress(int percent, string msg)
        {
            Forms.Progress.SetProgress(percent, msg);
        }

        public void AddStateLogicAdapter(IStateLogicAdapter adapter)
        {
            stateLogicAdapters.Add(adapter);
        }
        #endregion
    }
}

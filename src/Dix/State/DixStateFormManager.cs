/*
 * DixStateLogicContext calls UpdateForms on each tick that does not end the machine. The manager
 * remembers the last shown page type and control, and the context reads ActiveFormControl and
 * ActiveFormShowTicks back through its own properties.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.State
{
    /// <summary>
    /// Shows the page of the current state's ActiveForm in the form container and updates it
    /// every tick. A page gets its context before it is shown.
    /// </summary>
    [ComVisible(false)]
    public class DixStateFormManager
    {
        public IDixStateFormContainer FormContainer;
        internal IDixStateFormControl ActiveFormControl;
        internal int ActiveFormShowTicks;

        private DixStateLogicContext stateContext;
        private Type activeFormType;
        private bool formShown;

        public DixStateFormManager(DixStateLogicContext stateContext)
        {
            this.stateContext = stateContext;
        }

        public void UpdateForms(UpdateStateArgs args)
        {
            DixStateMachine stateMachine = stateContext.CurrentStateMachine as DixStateMachine;
            // Before a machine is started, or while it has no current state, nothing is shown or
            // updated.
            if (stateMachine == null || stateMachine.CurrentState == null)
            {
                return;
            }
            Type formType = ((IInternalAccessorDixState)stateMachine.CurrentState).ActiveForm;
            // formShown makes the first call show a page even when the type is null, which equals
            // the initial activeFormType; a null type hands ShowControl a null control.
            if (!formShown || formType != activeFormType)
            {
                if (DIX.Config.LogDixStateForm)
                {
                    Trace.WriteLine(stateContext.LogPrefix + "Show form " + formType, "DixState");
                }
                IDixStateFormControl control = null;
                if (formType != null)
                {
                    control = FormContainer.CreateFormControlInstance(formType);
                    control.StateLogicContext = stateContext;
                }
                FormContainer.ShowControl(control);
                activeFormType = formType;
                ActiveFormControl = control;
                // Reset to 0 and incremented below on the same call, so on the tick that shows a
                // page ActiveFormShowTicks reads 1.
                ActiveFormShowTicks = 0;
                formShown = true;
            }
            ActiveFormShowTicks++;
            if (ActiveFormControl != null)
            {
                UpdateControlArgs controlArgs = new UpdateControlArgs();
                controlArgs.SettingsChanged = args.SettingsChanged;
                controlArgs.UpdateTextNeeded = args.UpdateTextNeeded;
                controlArgs.UpdateNumOutNeeded = args.UpdateNumOutNeeded;
                ActiveFormControl.UpdateControls(controlArgs);
            }
        }
    }
}

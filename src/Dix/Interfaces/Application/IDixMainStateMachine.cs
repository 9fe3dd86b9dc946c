/*
 * Declares a main state machine that is itself an IDixStateMachine and takes other state machines
 * to start, to keep as its idle and exit machines, and to abort.
 */
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.Interfaces.Application
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixMainStateMachine : IDixStateMachine
    {
        void StartStatemachine(IDixStateMachine sm);

        void SetIdleStatemachine(IDixStateMachine sm);

        void SetExitStatemachine(IDixStateMachine sm);

        void AbortCurrentStatemachine();

        bool IsCurrentStatemachineAborting();

        IDixStateMachine GetCommandStatemachine();
    }
}

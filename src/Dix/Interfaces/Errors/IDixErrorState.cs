/*
 * Describes a state that carries one fatal error, exposing it with its status panel text, a skip
 * softkey flag, the state result and an auto-continue delay.
 */
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.Interfaces.Errors
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixErrorState : IDixState
    {
        string StatusPanelText { get; set; }

        IDixFatalError Error { get; }

        bool UseSkipSoftkey { get; set; }

        DixStateResult StateResult { get; }

        int AutoContinueAfterShowErrorInSecs { get; set; }
    }
}

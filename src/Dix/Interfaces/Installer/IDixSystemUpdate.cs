/*
 * One updatable system part, named by Part, that builds its update state machine and reports its
 * SystemUpdateResult.
 */
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.Interfaces.Installer
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixSystemUpdate
    {
        SystemUpdatePart Part { get; }
        IDixStateMachine CreateSystemUpdateSM(bool initialUpdate);
        SystemUpdateResult GetSystemUpdateResult();
    }
}

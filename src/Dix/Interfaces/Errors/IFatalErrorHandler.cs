/*
 * Turns a given fatal error into an IDixState that carries out the reaction to it.
 */
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.Interfaces.Errors
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IFatalErrorHandler
    {
        IDixState CreateErrorHandlerState(IDixFatalError error);
    }
}

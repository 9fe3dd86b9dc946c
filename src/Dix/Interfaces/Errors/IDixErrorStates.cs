/*
 * Factory for error states in three variants: handle the error only, show it only, or show and
 * handle it.
 */
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.Interfaces.Errors
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixErrorStates
    {
        IDixErrorState CreateHandleError();
        IDixErrorState CreateShowError();
        IDixErrorState CreateShowAndHandleError();
    }
}

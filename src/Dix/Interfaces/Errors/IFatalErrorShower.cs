/*
 * Presentation side of a fatal error: which keys are enabled, the error as changed after display,
 * and the continue command.
 */
namespace TordeRio.Dix.Interfaces.Errors
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IFatalErrorShower
    {
        bool EscEnabled { get; }
        bool NextEnabled { get; }
        IDixFatalError GetChangedError();

        string GetContinueCommand();
    }
}

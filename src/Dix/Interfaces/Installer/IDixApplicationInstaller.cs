/*
 * Installs or removes a whole application from an info file path and returns an int result, or
 * builds a state machine for installation at application start.
 */
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.Interfaces.Installer
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixApplicationInstaller
    {
        int InstallApplication(string installInfoFile);

        IDixStateMachine CreateStateMachineInstallOnApplicationStart();
        
        int DeinstallApplication(string deinstallInfoFile);
    }
}

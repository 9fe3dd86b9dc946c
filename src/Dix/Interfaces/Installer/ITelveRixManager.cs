/*
 * Installs or removes an application from an info file, using the given install or deinstall
 * context and returning an int result; it also builds the state machine for installation at
 * application start.
 */
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.Interfaces.Installer
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface ITelveRixManager
    {
        int InstallApplication(IDixInstallContext installContext, string applicationInstallerInfoFile);
        
        int DeinstallApplication(IDixDeinstallContext deinstallContext, string applicationDeinstallerInfoFile);

        IDixStateMachine CreateStateMachineInstallOnApplicationStart();
    }
}

/*
 * Installation of a single component: InstallComponent gets the install context, the package files
 * to install and a progress sink, while DeinstallComponent gets the removal context and progress.
 * InstallComponentOnApplicationStart returns a state machine for installation at application
 * start.
 */
using TordeRio.Dix.Interfaces.Component;
using TordeRio.Dix.Interfaces.Data;
using TordeRio.Dix.Interfaces.Packages;
using TordeRio.Dix.Interfaces.Progress;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.Interfaces.Installer
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixComponentInstaller
    {
        void InstallComponent(IDixInstallContext context, IDixPackageFileList packages, IDixProgress progress);

        void DeinstallComponent(IDixDeinstallContext context, IDixProgress progress);

        IDixStateMachine InstallComponentOnApplicationStart(IDixInstallContext context);
    }
}

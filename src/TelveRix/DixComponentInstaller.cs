using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.Packages;
using TordeRio.Dix.Interfaces.Progress;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.TelveRix
{
    /// <summary>
    /// Base of the component installers; a component installer installs its package list.
    /// </summary>
    [ComVisible(false)]
    public abstract class DixComponentInstaller : IDixComponentInstaller
    {
        protected abstract void InstallComponent(IDixInstallContext installContext, IDixPackageFileList packages, IDixProgress progress);

        void IDixComponentInstaller.InstallComponent(IDixInstallContext context, IDixPackageFileList packages, IDixProgress progress)
        {
            InstallComponent(context, packages, progress);
        }

        /// <summary>
        /// Nothing to remove unless an installer says so.
        /// </summary>
        public virtual void DeinstallComponent(IDixDeinstallContext context, IDixProgress progress)
        {
        }

        /// <summary>
        /// No installation step is left for the application start unless an installer says so.
        /// </summary>
        public virtual IDixStateMachine InstallComponentOnApplicationStart(IDixInstallContext context)
        {
            return null;
        }
    }
}

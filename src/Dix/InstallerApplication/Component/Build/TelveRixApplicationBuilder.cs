/*
 * Builds the TelveRixApplication component by handing the build context to its package list, which
 * produces the package files. The builder only traces that it finished and returns that list.
 */
using System.Diagnostics;
using TordeRio.Dix.Builder;
using TordeRio.Dix.InstallerApplication.Component.Packages;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Packages;

namespace TordeRio.Dix.InstallerApplication.Component.Build
{
    /// <summary>
    /// Builder for TelveRixApplication.
    /// </summary>
    class TelveRixApplicationBuilder : DixComponentBuilder
    {
        protected override IDixPackageFileList BuildComponent(IDixBuildContext context)
        {
            IDixPackageFileList packages = new TelveRixApplicationPackageList().BuildPackages(context);

            Trace.WriteLine("TelveRixApplication build finished", "TelveRixApplicationBuilder");
            return packages;
        }
    }
}

/*
 * Installs the application component by building a TelveRixApplicationPackageList and passing it
 * the install context, package files and progress sink. The list does the installing, and a trace
 * line then marks the end.
 */
using System.Diagnostics;
using TordeRio.Dix.InstallerApplication.Component.Packages;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.Packages;
using TordeRio.Dix.Interfaces.Progress;
using TordeRio.TelveRix;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication.Component.Install
{
    class TelveRixApplicationInstaller : DixComponentInstaller
    {

        protected override void InstallComponent(IDixInstallContext installContext, IDixPackageFileList packages, IDixProgress progress)
        {
            TelveRixApplicationPackageList packageList = new TelveRixApplicationPackageList();

            packageList.InstallPackages(installContext, packages, progress);
            // Reached only when InstallPackages returns normally; an exception from it skips this
            // trace line.
            Trace.WriteLine("TelveRixApplication install finished", "TelveRixApplicationComponentInstaller");
        }
    }
}

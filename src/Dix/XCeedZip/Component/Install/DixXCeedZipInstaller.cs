/*
 * Installs the DixXCeedZip component by handing the install context, the built package list and
 * the progress object to a new DixXCeedZipPackageList. DixComponentInstaller reaches this through
 * IDixComponentInstaller.
 */
using System.Diagnostics;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.Packages;
using TordeRio.Dix.Interfaces.Progress;
using TordeRio.Dix.XCeedZip.Component.Packages;
using TordeRio.TelveRix;

namespace TordeRio.Dix.XCeedZip.Component.Install
{
    /// <summary>
    /// Installer for DixXCeedZip.
    /// </summary>
    internal class DixXCeedZipInstaller : DixComponentInstaller
    {
        protected override void InstallComponent(IDixInstallContext installContext, IDixPackageFileList packages, IDixProgress progress)
        {
            new DixXCeedZipPackageList().InstallPackages(installContext, packages, progress);

            // Reached only when InstallPackages returns normally; the trace category is not the
            // class name.
            Trace.WriteLine("DixXCeedZip install finished", "DixXCeedZipComponentInstaller");
        }
    }
}

/*
 * Installs the DixData component. The InstallComponent override passes the install context,
 * package file list and progress object to a newly created DixDataPackageList, which installs
 * them, then writes a completion trace.
 */
namespace TordeRio.Dix.Data.Component.Install
{
    using System.Diagnostics;
    using TordeRio.Dix.Data.Component.Packages;
    using TordeRio.TelveRix;
    using TordeRio.Dix.Interfaces.Installer;
    using TordeRio.Dix.Interfaces.Packages;
    using TordeRio.Dix.Interfaces.Progress;

    /// <summary>
    /// Installer for DixData.
    /// </summary>
    internal class DixDataInstaller : DixComponentInstaller
    {
        protected override void InstallComponent(
            IDixInstallContext installContext,
            IDixPackageFileList packages,
            IDixProgress progress)
        {
            // Install Packages
            DixDataPackageList packageLst = new DixDataPackageList();
            // A new list on each call holds the same DixTextFilesPackage for DIX.Component that
            // the builder used.
            packageLst.InstallPackages(installContext, packages, progress);

            Trace.WriteLine("DixData install finished", "DixDataComponentInstaller");
        }
    }
}

/*
 * Defines the package list for the application installer; its constructor adds one
 * DixTextFilesPackage built from DIX.Component.
 */
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.Packages;
using TordeRio.Dix.Interfaces.Progress;
using TordeRio.Dix.Packages;

namespace TordeRio.Dix.InstallerApplication.Component.Packages
{
    class TelveRixApplicationPackageList : DixPackageList
    {
        internal TelveRixApplicationPackageList()
        {
            Add(new DixTextFilesPackage(DIX.Component));
        }
    }
}

/*
 * A package with descriptive info that can be built into a package file within a build context, or
 * installed from a zip file while reporting progress.
 */
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.Progress;

namespace TordeRio.Dix.Interfaces.Packages
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixPackage
    {
        IDixPackageInfo PackageInfo { get; }

        IDixPackageFile BuildPackage(IDixBuildContext context);

        void InstallPackage(IDixInstallContext installContext, string zipFile, IDixProgress progress);      
    }
}

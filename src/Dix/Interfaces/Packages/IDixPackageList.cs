/*
 * List of packages that builds them all into one package file list and installs such a list within
 * an install context, reporting progress; as an IList it also supports ordinary list edits.
 */
using System.Collections.Generic;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.Progress;

namespace TordeRio.Dix.Interfaces.Packages
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixPackageList : IList<IDixPackage>
    {
        IDixPackageFileList BuildPackages(IDixBuildContext context);

        void InstallPackages(IDixInstallContext installContext, IDixPackageFileList packages, IDixProgress progress);
    }
}

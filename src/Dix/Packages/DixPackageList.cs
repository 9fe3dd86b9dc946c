using System.Collections.Generic;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.Packages;
using TordeRio.Dix.Interfaces.Progress;

namespace TordeRio.Dix.Packages
{
    /// <summary>
    /// The packages of a component, built and installed together.
    /// </summary>
    [ComVisible(false)]
    public class DixPackageList : List<IDixPackage>, IDixPackageList
    {
        /// <summary>
        /// Builds every package; packages left without files give no file.
        /// </summary>
        public IDixPackageFileList BuildPackages(IDixBuildContext context)
        {
            DixPackageFileList list = new DixPackageFileList(DixPackageFileList.ApplicationPackageFileListName);
            list.ApplicationName = context.ApplicationName;
            foreach (IDixPackage package in this)
            {
                IDixPackageFile packageFile = package.BuildPackage(context);
                if (packageFile == null)
                    continue;
                list.Add(packageFile);
                list.PackageFileDirectory = packageFile.ZipFilePath;
            }
            return list;
        }

        /// <summary>
        /// Installs each package from the package files of the same package id and component; the
        /// package takes over the description of the file it installs.
        /// </summary>
        public void InstallPackages(IDixInstallContext installContext, IDixPackageFileList packages, IDixProgress progress)
        {
            List<IDixPackageFile> packageFiles = packages.GetPackageFiles();
            int part = 0;
            foreach (IDixPackage package in this)
            {
                foreach (IDixPackageFile packageFile in packageFiles)
                {
                    if (packageFile.PackageId != package.PackageInfo.PackageId || packageFile.ComponentId != package.PackageInfo.ComponentId)
                        continue;
                    if (progress != null)
                        progress.SetProgress(part++, packageFiles.Count, packageFile.Name);
                    DixPackage dixPackage = package as DixPackage;
                    if (dixPackage != null)
                        dixPackage.PackageInfo.SetPackageInfo(packageFile);
                    package.InstallPackage(installContext, packageFile.GetPathAndNameOfZipFile(), progress);
                }
            }
        }
    }
}

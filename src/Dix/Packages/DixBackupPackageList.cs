/*
 * A list of backup packages that are backed up or restored together. Backup first rejects
 * duplicate package ids, then collects each package's non-null Backup result into a package file
 * list. Restore matches each file in a given list to the package with the same PackageId, sets
 * that package's file path and calls its Restore.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Packages
{
    // Helper Class to Create a DixPackageFileList from a List of Backup Packages (List<DixBackupPackage>)
    // it belongs to a Onfly DixBackupPackageList. 

    [ComVisible(false)]
    public class DixBackupPackageList : List<DixBackupPackage>
    {
        public DixBackupPackageList()
            : base()
        {

        }

        /// <summary>
        /// create a list of backuppackages prepared  for installtion 
        /// </summary>
        /// <returns></returns>
        public virtual Interfaces.Packages.IDixPackageFileList Backup()
        {
            // Runs before any package is backed up, so a duplicate id stops the whole list before
            // any file is written.
            CheckPackageIds();

            Interfaces.Packages.IDixPackageFileList list = new DixPackageFileList(
            DixPackageFileList.ApplicationPackageFileListName);
            foreach (DixBackupPackage package in this)
            {
                Interfaces.Packages.IDixPackageFile packageFile = package.Backup();
                if (null != packageFile)
                    list.Add(packageFile);
            }
            return list;
        }

        public virtual void Restore(Interfaces.Packages.IDixPackageFileList packages)
        {
            // The cast needs the concrete DixPackageFileList; any other implementation of the
            // interface throws InvalidCastException.
            DixPackageFileList list = (DixPackageFileList)packages;
            string directory = packages.PackageFileDirectory;
            foreach (Interfaces.Packages.IDixPackageFile packageFile in list.DixPackageFiles)
            {
                // find Backup-Package for DixPackages-File
                foreach (DixBackupPackage package in this)
                {
                    // Only the first package with a matching id is restored; a file with no
                    // matching package is skipped without error.
                    if (package.PackageInfo.PackageId == packageFile.PackageId)
                    {
                        package.BackupPackageFileFullPath = directory + packageFile.ZipFileName;

                        package.Restore();
                        break;
                    }
                }
            }
        }
        // Helpers

        private void CheckPackageIds()
        {
            // Maps each id to the first package name seen with it, so the error can name both
            // packages; two packages whose ids were never set both hold Guid.Empty and are
            // reported here.
            Dictionary<Guid, string> guidList = new Dictionary<Guid, string>();

            foreach (DixBackupPackage package in this)
            {
                if (!guidList.ContainsKey(package.PackageInfo.PackageId))
                {
                    guidList.Add(package.PackageInfo.PackageId, package.PackageInfo.Name);
                }
                else
                {
                    throw new System.Exception("the package : " + package.PackageInfo.Name + "\n" +
                    "and the package : " + guidList[package.PackageInfo.PackageId] + "\n" +
                    "componentId : " + package.PackageInfo.ComponentId.ToString() + "\n" +
                    "have the same packageId : " + package.PackageInfo.PackageId.ToString() + "\n" );
                }
            }

        }

    }
}

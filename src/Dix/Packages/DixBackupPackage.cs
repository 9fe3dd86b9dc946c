/*
 * Base class for a component's backup package. A subclass overrides Backup and Restore and calls
 * CreateBackupPackage or RestoreBackupPackage from them. Building copies a backup directory into a
 * Backup folder under the component temp folder, next to a serialized PackageInfo.xml, zips that
 * folder with the shared password into the component's Backup directory, and empties Temp.
 * Restoring unzips the file named by BackupPackageFileFullPath into Temp, deletes PackageInfo.xml,
 * copies the Backup folder to the target and empties Temp again.
 */
using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Packages
{
    [ComVisible(false)]
    public class DixBackupPackage
    {

        /// <summary>
        /// Supplies the Backup directory that the built package file is written to.
        /// </summary>
        private Interfaces.Component.IDixComponent CurrentComponent;
        /// <summary>
        /// Metadata serialized into the package; DixBackupPackageList also reads its PackageId to
        /// match package files to packages.
        /// </summary>
        internal DixPackageInfo PackageInfo = new DixPackageInfo();
        DixPackageFile packageFile = new DixPackageFile();


        /// <summary>
        /// Used both as the folder name inside the package and as the first part of the package
        /// file name.
        /// </summary>
        string ComponentName = "";

        /// <summary>
        /// Must be set before RestoreBackupPackage is called; DixBackupPackageList builds it from
        /// the list's directory and the file's zip name.
        /// </summary>
        public string BackupPackageFileFullPath = "";

        public DixBackupPackage( Interfaces.Component.IDixComponent component )
        {
            if (PackageInfo == null)
                throw new System.Exception("invalid parameter : PackageInfo=null");

            ComponentName = component.ComponentName;
            // The lines after this one set the component data, mark the package as a backup and
            // set PackageId to Guid.Empty, so a subclass must call SetPackageId or the parameter
            // check will reject the build.
            SetPackageInfo(PackageInfo);
            PackageInfo.ComponentVersion = component.ComponentVersion.ToString();
            PackageInfo.PackageCreator = PackageCreator.Backup;
            PackageInfo.ComponentId = component.ComponentId;
            PackageInfo.PackageType = Interfaces.Packages.PackageType.DixBackupPackage;
            PackageInfo.PackageId = Guid.Empty;

            CurrentComponent = component;
        }

        private void ChechParameters(string BackupDirectory)
        {
            // Check PAckage Name 

            if((PackageInfo.Name == null ) || (PackageInfo.Name == ""))
            {
                Exception exception = new Exception("PackageInfo.Name is invalid" );
                DIX.Log.WriteException(exception);
                throw exception;
            }

            // Check PackageId

            if (PackageInfo.PackageId == null || PackageInfo.PackageId == Guid.Empty)
            
            {
                Exception exception = new Exception("PackageInfo.PackageId is invalid" );
                DIX.Log.WriteException(exception);
                throw exception;
            }
            // Check PAckageVersion

            if ((PackageInfo.Version == null) ||  (PackageInfo.Version == "0.0.0.0"                                                 ) || (PackageInfo.Version == "0.0"))
            {
                Exception exception = new Exception("PackageInfo.Version is invalid" );
                DIX.Log.WriteException(exception);
                throw exception;
            }

            if ((BackupDirectory == null) || (BackupDirectory == ""))
            {
                Exception exception = new Exception("invalid BackupDirectory" );
                DIX.Log.WriteException(exception);
                throw exception;
            }

        }

        private void SetPackageInfo(Interfaces.Packages.IDixPackageInfo DixPackageInfo)
        {
            PackageInfo.ContentInfo = DixPackageInfo.ContentInfo;
            PackageInfo.Description = DixPackageInfo.Description;
            PackageInfo.MinComponentCodeVersion = DixPackageInfo.MinComponentCodeVersion;
            PackageInfo.Name = DixPackageInfo.Name;
            PackageInfo.PackageId = DixPackageInfo.PackageId;
            PackageInfo.Version = DixPackageInfo.Version;
            PackageInfo.ComponentVersion = DixPackageInfo.ComponentVersion;
            
        }

        // Methods  overriden by Users

        /// <summary>
        /// overriden by user
        /// </summary>
        /// <returns></returns>
        public virtual Interfaces.Packages.IDixPackageFile Backup()
        {
            return null;
        }

        /// <summary>
        /// create a Backup Package from a Backup  directory 
        /// has to  call by via method overriden by user 
        /// </summary>
        /// <param name="BackupDirectory"></param>
        /// <returns>the created Backupfile</returns>
        protected Interfaces.Packages.IDixPackageFile CreateBackupPackage(string BackupDirectory)
        {
            // The parameters are checked before the temp directory is touched, so a rejected call
            // leaves Temp as it was.
            ChechParameters(BackupDirectory);
            // prepare Directory
            Interfaces.Zip.IDixZip zip = Microkernel.DixObjectFactory.CreateObject<Interfaces.Zip.IDixZip>();
            PrepareBeforBackup(BackupDirectory);

            // create Backup Package File
            string fullPathOfPackageFile = GetfullPathOfPackageFile();
            // Zips the component folder, which holds the Backup folder and PackageInfo.xml, into
            // the file in the component's Backup directory.
            zip.ZipDirectory(fullPathOfPackageFile, PackageContentsDirectory, true, DIX.ZipFilePassword);

            // Records the written path and the metadata on the same packageFile instance, which
            // this method returns on every call.
            packageFile.SetPackageFileInfo(fullPathOfPackageFile, PackageInfo);
            CommonFunctions.DeleteAndNewCreateComponentTempDirectory();
            
            return packageFile;
        }

        /// <summary>
        /// overridden by user
        /// </summary>
        public virtual void Restore()
        {

        }

        /// <summary>
        /// restore  a backup directory from a backup package   
        /// has to  call via method overriden by user with 
        /// </summary>
        /// <param name="RestoreDirectory"></param>
        public void RestoreBackupPackage(string RestoreDirectory)
        {
            if((RestoreDirectory == null) || (RestoreDirectory == ""))
            {
                Exception exception = new Exception("invalid RestoreDirectory" );
                DIX.Log.WriteException(exception);
                throw exception;
            }
            if ((BackupPackageFileFullPath == null) || (BackupPackageFileFullPath == ""))
            {
                Exception exception = new Exception("invalid BackupPackageFileFullPath");
                DIX.Log.WriteException(exception);
                throw exception;
            }

            //  // The PackageInfo.xml does not belong to the Restored Backup Directory
            // so it before restore it to its default  temporal Read position 
            string packageInfoFileName = this.PackageContentsDirectory + "PackageInfo.xml";
            Interfaces.Zip.IDixZip zip = Microkernel.DixObjectFactory.CreateObject<Interfaces.Zip.IDixZip>();
            // Temp is emptied first so that leftovers from an earlier build or restore are not
            // copied into the restore directory.
            CommonFunctions.DeleteAndNewCreateComponentTempDirectory();
            zip.UnzipDirectory(BackupPackageFileFullPath, DIX.Component.Directories.Temp, DIX.ZipFilePassword);

            Tools.DixFile.Delete(packageInfoFileName);

            //  Restore Backup Directory with no  additional  Directortory Levels

            if (System.IO.Directory.Exists(PackageBackupDirectory)) // (((from existing Backup )))
            {
                // Runs only when the unzipped archive contains the Backup folder; otherwise the
                // restore copies nothing and raises no error.
                Tools.DixDirectory.Copy(PackageBackupDirectory, RestoreDirectory);
            }

            CommonFunctions.DeleteAndNewCreateComponentTempDirectory(); // cleanup
        }

        // Helpers

        private string CreateNameofPackageFile()
        {
            string versionStr = PackageInfo.Version.Replace(".", "_");
            return ComponentName + "." + PackageInfo.Name + "." + versionStr + ".dixpack";
            
        }

        private string GetfullPathOfPackageFile()
        {
            return Tools.DixTools.AppendDirectorySeparator(CurrentComponent.Directories.Backup)
             + CreateNameofPackageFile();
        }

        private void PrepareBeforBackup(string BackupDirectory)
        {
            // Emptying Temp first keeps files from earlier runs out of the archive.
            CommonFunctions.DeleteAndNewCreateComponentTempDirectory();
            // create Backup  Directory inside Package 
            Tools.DixDirectory.Create(PackageBackupDirectory);

            // copy Backup Content  to  Package Temp Content directory
            Tools.DixDirectory.Copy(BackupDirectory, PackageBackupDirectory);

            // create PackageInfo.xml with PackageInfo stuff and  add it to the Contents of the Package
            string packageInfoFileName = this.PackageContentsDirectory + "PackageInfo.xml";
            // PackageInfo.xml sits beside the Backup folder in the component folder, the entry
            // path that GetDixPackageInfoFromPackageFile reads as ComponentName\PackageInfo.xml.
            DixPackageInfo.Serializer.ToXmlFile(PackageInfo, packageInfoFileName);

        }

        // Properties

        private string PackageContentsDirectory
        {
            get {
                // The component folder under the temp directory, for example Temp\Foo\; everything
                // that is zipped into the package is placed here.
                return Tools.DixTools.AppendDirectorySeparator(DIX.Component.Directories.Temp) + ComponentName + "\\";
            }
        }

        private string PackageBackupDirectory
        {
                get {
                    return PackageContentsDirectory + "Backup\\";

            }
        }

        // Property Access Methods

        protected void SetPackageName(string packageName)
        {
            PackageInfo.Name = packageName;
        }

        protected void SetPackageId(System.Guid packageId)
        {
            PackageInfo.PackageId = packageId;
        }
        protected void SetPackageVersion(System.Version packageVersion)
        {
            // Stored as Version.ToString(), so the number of parts given is kept: new Version(1,2)
            // is stored as "1.2". A null argument throws NullReferenceException.
            PackageInfo.Version = packageVersion.ToString();
        }
        protected void SetPackageDescription(string packagedescription)
        {
            PackageInfo.Description = packagedescription;
        }
        protected void SetPackageMinComponentCodeVersion(System.Version MinComponentCodeVersion)
        {
            // Stored as Version.ToString(); a null argument throws NullReferenceException.
            PackageInfo.MinComponentCodeVersion = MinComponentCodeVersion.ToString();
        }

        protected void SetPackageContentInfo(string contentInfo)
        {
            PackageInfo.ContentInfo = contentInfo;
        }




    }
}

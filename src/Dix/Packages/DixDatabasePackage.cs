/*
 * Packages a database as a backup file. The constructor prepares an empty per-database folder
 * under the system temp path and names the package after the database. BuildPackage backs the
 * database up into that folder, with the version in the file name, adds the file to the package
 * and deletes the folder after the base build. InstallPackage runs only on a local server: it
 * unzips into the server's client backup directory, reads PackageInfo.xml to rebuild the backup
 * file name from the version, restores the database and deletes the extracted files.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TordeRio.Dix.Tools;
using System.IO;
using TordeRio.Dix.Interfaces.Packages;
using TordeRio.Dix.Interfaces.Databases;
using TordeRio.Dix.Interfaces.Zip;
using TordeRio.Dix.Microkernel;
namespace TordeRio.Dix.Packages
{
   [ComVisible(false)]
   public class DixDatabasePackage : DixPackage 
    {
        /// <summary>
        /// The database that BuildPackage backs up and InstallPackage restores.
        /// </summary>
        protected IDixDatabase  database;
              
        string databaseDirectotry = "";
        /// <summary>
        /// The system temp path plus the database name, ending in a separator.
        /// </summary>
        protected string tempDirectoryDatabase = "";

       /// <summary>
       /// Database Package to install and Backup Databases  
       /// </summary>
       /// <param name="component"></param>
       /// <param name="dixsqldatabase"></param>
        public DixDatabasePackage (Interfaces.Component.IDixComponent component, Interfaces.Databases.IDixDatabase  dixsqldatabase)
             : base( component)
           {
               // Selects the database-version mode; BuildPackage fills DatabasePackageVersion from
               // the database's version info.
               this.PackageVersionMode = BuildPackageVersionMode.UseDatabaseVersion;
               this.database = dixsqldatabase;
               // create a Temp Directory for 
               this.tempDirectoryDatabase = DixTools.AppendDirectorySeparator(DixTools.AppendDirectorySeparator(System.IO.Path.GetTempPath() ) + this.database.Name );
               // A folder left from an earlier run is removed so that the folder starts empty.
               if( System.IO.Directory.Exists(this.tempDirectoryDatabase))
                   DixDirectory.Delete(this.tempDirectoryDatabase );
               System.IO.Directory.CreateDirectory(this.tempDirectoryDatabase);

               // set Directories
               this.databaseDirectotry =   component.Directories.Databases ;
 
      
               // Compares the simple name of the server's runtime type. DixSqlServer uses the
               // database name as the package name, while any other type, including a derived one,
               // gets the "SDF" prefix, so database Orders becomes "SDFOrders".
               if (this.database.Server.GetType().Name.Equals("DixSqlServer"))
               {
                   this.SetPackageName( this.database.Name );
               }
               else
               {
                    this.SetPackageName( "SDF" + this.database.Name);
               }
               this.SetPackageId(new System.Guid("{88E17B03-2489-4439-9204-D523C936C028}"));
               this.PackageInfo.PackageType = Interfaces.Packages.PackageType.None;
        }

        public override IDixPackageFile BuildPackage(Interfaces.Builder.IDixBuildContext context)
        {
            // create a Backup File as Temporanry File
            // use it als a child  filename
            // create the ContentInfo = database.Description
            // set the Files List to this one Backup File
         
            IDixDatabaseVersionInfo dbInfo =  this.database.GetVersionInfo();

            string versionStr = dbInfo.Version.ToString() ;
            this.DatabasePackageVersion = versionStr;
            this.ContentInfo = dbInfo.Description;
            

            versionStr = versionStr.Replace(".", "_");

            // Version 2.1.0 of database Orders gives "Orders2_1_0.bak". InstallPackage rebuilds
            // this name from the PackageInfo version, so that version must match the database
            // version used here.
            string tempFileName = this.tempDirectoryDatabase + database.Name + versionStr + ".bak";
            this.database.Backup(tempFileName );
            this.Files.Add(tempFileName);
            IDixPackageFile rc = base.BuildPackage(context);

            // The temp folder, including the backup file, is deleted once the base build has
            // returned.
            DixDirectory.Delete(this.tempDirectoryDatabase);
            return rc;
        }

        public override void InstallPackage(Interfaces.Installer.IDixInstallContext context, string zipFile, Interfaces.Progress.IDixProgress progress)
        {
            // Checked before anything is extracted, so a non-local server fails without touching
            // any files.
            if (!this.database.Server.IsLocalServer() )
            {
                Exception exception =  new Exception(" Installation of a database  is possible  at local  server only ");
                DIX.Log.WriteException(exception);
                throw exception;
             }

            Guid componentId = (this.ComponentInfo.ComponentId);
            if (!componentId.Equals(this.PackageInfo.ComponentId))
                return; // wrong component

            // The client backup directory plus the component name, ending in a separator;
            // PackageInfo.xml and the .bak file are read from this folder after the unzip.
            string restoredirectory = Tools.DixTools.AppendDirectorySeparator(Tools.DixTools.AppendDirectorySeparator(this.database.Server.ClientBackupDirectory +  this.ComponentName) );

            // unzip the file Package contents and read the PackageInfo
            string PackageInfoFilename = restoredirectory + "PackageInfo.xml";

            IDixZip zip = DixObjectFactory.CreateObject<IDixZip>();

            if (progress != null)
            {
                // Two progress steps: the unzip, reported through the sub-progress, and then the
                // restore.
                progress.SetProgress(0, 2);
                zip.Progress = progress.SubProgress;
            }
            if (!Directory.Exists(database.Server.ClientBackupDirectory))
                DixDirectory.Create(database.Server.ClientBackupDirectory);
        
            zip.UnzipDirectory(zipFile,  this.database.Server.ClientBackupDirectory, DIX.ZipFilePassword);

            // A missing PackageInfo.xml and a failed deserialization are reported as separate
            // exceptions.
            DixPackageInfo packageinfo = null;
            if (File.Exists(PackageInfoFilename))
                packageinfo = DixPackageInfo.Serializer.FromXmlFile(PackageInfoFilename);
            else
                throw new System.Exception("the PackageInfo-Xml file not found");

            if( packageinfo == null)
                throw new System.Exception("the PackageInfo-Xml could not serialize");


            string versionStr = packageinfo.Version;
            versionStr = versionStr.Replace(".", "_");

            string databaseBackupFile = restoredirectory +  this.database.Name + versionStr +".bak";

            // Restore DataBase 

            if (progress != null)
                progress.SetProgress(1, 2, " Restore Datebase " + this.database.Name);
            this.database.Restore(databaseBackupFile);
            // The extracted backup file and PackageInfo.xml are deleted once the restore returns.
            DixFile.Delete(databaseBackupFile);
            DixFile.Delete(PackageInfoFilename);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Component;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.Packages;
using TordeRio.Dix.Interfaces.Progress;
using TordeRio.Dix.Interfaces.Zip;
using TordeRio.Dix.Microkernel;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.Packages
{
    /// <summary>
    /// A package of a component: the files of its directories and single files, zipped with a
    /// PackageInfo.xml under a top folder named after the component into
    /// &lt;component&gt;.&lt;package&gt;.&lt;version&gt;.dixpack in the component's Packages directory.
    /// A directory goes into the package as a folder of its own name, a single file at the top.
    /// </summary>
    [ComVisible(false)]
    public class DixPackage : IDixPackage
    {
        /// <summary>
        /// Directory to pack, with the file mask of the files to take (null: all files).
        /// </summary>
        protected Dictionary<string, string> Directories = new Dictionary<string, string>();
        protected List<string> Files = new List<string>();
        protected IDixComponent ComponentInfo;
        protected BuildPackageVersionMode PackageVersionMode = BuildPackageVersionMode.AutoIncrement;
        protected string DatabasePackageVersion;

        public DixPackageInfo PackageInfo = new DixPackageInfo();

        public DixPackage(IDixComponent component)
        {
            ComponentInfo = component;
            PackageInfo.ComponentId = component.ComponentId;
            PackageInfo.ComponentName = component.ComponentName;
            PackageInfo.InstallMode = DixPackageInstallMode.Install.ToString();
        }

        IDixPackageInfo IDixPackage.PackageInfo
        {
            get { return PackageInfo; }
        }

        protected string ComponentName
        {
            get { return ComponentInfo.ComponentName; }
        }

        protected string ContentInfo
        {
            set { PackageInfo.ContentInfo = value; }
        }

        protected void SetPackageName(string packageName)
        {
            PackageInfo.Name = packageName;
        }

        protected void SetPackageId(Guid packageId)
        {
            PackageInfo.PackageId = packageId;
        }

        protected void AddDirectory(string directory)
        {
            AddDirectory(directory, null);
        }

        protected void AddDirectory(string directory, string fileMask)
        {
            Directories[DixTools.AppendDirectorySeparator(directory)] = fileMask;
        }

        /// <summary>
        /// Top folder of the package contents in the packages temp directory.
        /// </summary>
        string PackageContentsDirectory
        {
            get { return DixTools.AppendDirectorySeparator(DIX.Component.Directories.Temp) + ComponentName + Path.DirectorySeparatorChar; }
        }

        static string GetFolderName(string directory)
        {
            return Path.GetFileName(directory.TrimEnd('\\', '/'));
        }

        static string[] GetFiles(string directory, string fileMask)
        {
            return Directory.GetFiles(directory, fileMask ?? "*", SearchOption.AllDirectories);
        }

        /// <summary>
        /// Copies the files of a directory that fit the mask, keeping their subfolders.
        /// </summary>
        static void CopyFiles(string source, string fileMask, string destination)
        {
            foreach (string file in GetFiles(source, fileMask))
            {
                DixFile.Copy(file, destination + file.Substring(source.Length));
            }
        }

        string GetPackageVersion(IDixBuildContext context)
        {
            if (PackageVersionMode == BuildPackageVersionMode.UseDatabaseVersion)
                return DatabasePackageVersion;
            if (PackageVersionMode == BuildPackageVersionMode.Manual && PackageInfo.Version != null)
                return PackageInfo.Version;
            if (context.BuildVersion != null)
                return context.BuildVersion.ToString();
            return ComponentInfo.ComponentVersion.ToString();
        }

        public virtual IDixPackageFile BuildPackage(IDixBuildContext context)
        {
            string contents = PackageContentsDirectory;
            CommonFunctions.DeleteAndNewCreateComponentTempDirectory();
            DixDirectory.Create(contents);

            foreach (KeyValuePair<string, string> directory in Directories)
            {
                if (Directory.Exists(directory.Key))
                    CopyFiles(directory.Key, directory.Value, contents + GetFolderName(directory.Key) + Path.DirectorySeparatorChar);
            }
            foreach (string file in Files)
                DixFile.Copy(file, contents + Path.GetFileName(file));

            BeforeBuildPackage(contents);
            PreparePackageContentsBeforeEmptyCheck(context, contents);
            if (GetFiles(contents, null).Length == 0)
            {
                CommonFunctions.DeleteAndNewCreateComponentTempDirectory();
                return null;
            }

            PackageInfo.Version = GetPackageVersion(context);
            PackageInfo.ComponentVersion = ComponentInfo.ComponentVersion.ToString();
            PackageInfo.CreationDateTime = DateTime.Now;
            PackageInfo.PackageCreator = PackageCreator.Build;
            if (context.BuildVersion != null)
                PackageInfo.BuildVersion = context.BuildVersion.ToString();
            DixPackageInfo.Serializer.ToXmlFile(PackageInfo, contents + "PackageInfo.xml");

            string packageDirectory = ComponentInfo.Directories.Packages;
            DixDirectory.Create(packageDirectory);
            string zipFile = DixTools.AppendDirectorySeparator(packageDirectory)
                + ComponentName + "." + PackageInfo.Name + "." + PackageInfo.Version.Replace(".", "_") + ".dixpack";
            IDixZip zip = DixObjectFactory.CreateObject<IDixZip>();
            zip.ZipDirectory(zipFile, contents, true, DIX.ZipFilePassword);

            DixPackageFile packageFile = new DixPackageFile();
            packageFile.SetPackageFileInfo(zipFile, PackageInfo);
            CommonFunctions.DeleteAndNewCreateComponentTempDirectory();
            return packageFile;
        }

        /// <summary>
        /// Called with the filled contents directory before PackageInfo.xml is written.
        /// </summary>
        protected virtual void BeforeBuildPackage(string tempDirectory)
        {
        }

        /// <summary>
        /// Called after BeforeBuildPackage; a package left without files is not built.
        /// </summary>
        protected virtual void PreparePackageContentsBeforeEmptyCheck(IDixBuildContext context, string tempDirectory)
        {
        }

        /// <summary>
        /// Unzips the package and copies its folders back to the package's directories and its
        /// single files back to their paths.
        /// </summary>
        public virtual void InstallPackage(IDixInstallContext installContext, string zipFile, IDixProgress progress)
        {
            string contents = PackageContentsDirectory;
            IDixZip zip = DixObjectFactory.CreateObject<IDixZip>();
            CommonFunctions.DeleteAndNewCreateComponentTempDirectory();
            zip.UnzipDirectory(zipFile, DIX.Component.Directories.Temp, DIX.ZipFilePassword);
            DixFile.Delete(contents + "PackageInfo.xml");

            foreach (KeyValuePair<string, string> directory in Directories)
            {
                string source = contents + GetFolderName(directory.Key) + Path.DirectorySeparatorChar;
                if (Directory.Exists(source))
                    CopyFiles(source, null, directory.Key);
            }
            foreach (string file in Files)
            {
                string source = contents + Path.GetFileName(file);
                if (File.Exists(source))
                    DixFile.Copy(source, file);
            }
            CommonFunctions.DeleteAndNewCreateComponentTempDirectory();
        }

        /// <summary>
        /// Deletes the files the package installs: those of its directories that fit their masks
        /// and its single files.
        /// </summary>
        protected void DeleteContents()
        {
            foreach (KeyValuePair<string, string> directory in Directories)
            {
                if (Directory.Exists(directory.Key))
                {
                    foreach (string file in GetFiles(directory.Key, directory.Value))
                        DixFile.Delete(file);
                }
            }
            foreach (string file in Files)
                DixFile.Delete(file);
        }
    }
}

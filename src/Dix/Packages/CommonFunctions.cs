/*
 * Static helpers shared by the package classes. They read a package's PackageInfo.xml out of a
 * zipped package file, reset the component temp directory that building and restoring unzip into,
 * rebuild a file path, and compose a package file name from component, package name and version.
 */
using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Packages
{
    [ComVisible(false)]
    public class CommonFunctions
    {
        public static Interfaces.Packages.IDixPackageInfo GetDixPackageInfoFromPackageFile(string packageFile, string whichfile)
        {
            try
            {
                Interfaces.Zip.IDixZip zip = Microkernel.DixObjectFactory.CreateObject<Interfaces.Zip.IDixZip>();
                // Extracts only the entry named by whichfile into the component temp directory
                // with the shared zip password; the next line reads it back from Temp plus that
                // same relative path, so whichfile is taken relative to the archive root.
                zip.UnzipFile(packageFile, DIX.Component.Directories.Temp, whichfile, true, DIX.ZipFilePassword);
                DixPackageInfo packageInfo = DixPackageInfo.Serializer.FromXmlFile(DIX.Component.Directories.Temp + whichfile);
                return packageInfo;
            }
            catch (System.Exception exception)
            {
                // The failure is logged before it is rethrown, so callers still receive the
                // exception.
                DIX.Log.WriteException(exception);
                throw exception;
            }

        }

        public static Interfaces.Packages.IDixPackageInfo GetDixPackageInfoFromPackageFile(string packageFile)
        {
            string name = System.IO.Path.GetFileName(packageFile);
            // The component name is the part of the file name before the first dot:
            // "Foo.Data.1_0_0_0.dixpack" gives "Foo" and the entry "Foo\PackageInfo.xml". A name
            // without a dot returns null instead of throwing.
            int index = name.IndexOf(".");
            if( index < 0)
                return null;
            string componentName = name.Substring(0,index);
            return GetDixPackageInfoFromPackageFile(packageFile, componentName + "\\PackageInfo.xml");
        }

        /// <summary>
        /// Deletes the temporary Component directory and create a new empty one
        /// </summary>
        internal static void DeleteAndNewCreateComponentTempDirectory()
        {
            // Deleting first makes sure nothing from an earlier unzip or build remains; the
            // directory is recreated empty in either case.
            if (System.IO.Directory.Exists(DIX.Component.Directories.Temp))
                Tools.DixDirectory.Delete(DIX.Component.Directories.Temp);
            Tools.DixDirectory.Create(DIX.Component.Directories.Temp);
        }

        /// <summary>
        /// Clears the double backslash (\\) from a file path
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        internal static string ClearDoubleBackSlashFromFilePath(string filePath)
        {
            string fileName = System.IO.Path.GetFileName(filePath);
            // Rebuilds the path from its directory part, one separator added by
            // AppendDirectorySeparator, and its file name.
            string resultPath = Tools.DixTools.AppendDirectorySeparator(System.IO.Path.GetDirectoryName(filePath)) + fileName;
            return resultPath;
        }

        public static string CreatPackageFileName(string componentName, string packageName, System.Version packageVersion)
        {
            // A missing part yields an empty string rather than an exception.
            if ((componentName == null) || (componentName == "") ||
                (packageName == null) || (packageName == "") ||
                (packageVersion == null))
                return "";
            string versionStr = packageVersion.ToString();
            versionStr = versionStr.Replace(".", "_");
            return componentName + "." + packageName + "." + versionStr + ".dixpack";

        }

    } // class
} // Namespace

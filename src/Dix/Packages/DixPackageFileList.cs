/*
 * Holds a list of package file entries plus application data, and reads and writes them as XML.
 * The directory and the file name are not stored. CreateFromXmlFile derives both from the file's
 * location and gives the directory to every entry as its ZipFilePath. Sublists and copies start
 * from CreateEmptyCopy, so they keep the header fields and location. Add and RemovePackageFile
 * cast to DixPackageFile, so any other IDixPackageFile implementation throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using TordeRio.Dix.Interfaces.Packages;
using TordeRio.Dix.Serializer;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.Packages
{
    /// <summary>
    /// Package files with application data, stored as an XML file beside the package files.
    /// </summary>
    [ComVisible(false)]
    public class DixPackageFileList : IDixPackageFileList
    {
        /// <summary>
        /// DixPackageList.BuildPackages gives this name to the lists it builds.
        /// </summary>
        public const string ApplicationPackageFileListName = "ApplicationPackageFileList.xml";

        /// <summary>
        /// One serializer, shared by all lists.
        /// </summary>
        static DixSerializer<DixPackageFileList> serializer = new DixSerializer<DixPackageFileList>();

        public List<DixPackageFile> DixPackageFiles = new List<DixPackageFile>();

        public string ApplicationName { get; set; }
        public string ApplicationVersion { get; set; }
        public string ContentType { get; set; }

        /// <summary>
        /// Set on reading from the XML file's folder, or by CopyPackageFiles from its destination.
        /// </summary>
        [XmlIgnore]
        public string PackageFileDirectory { get; set; }

        [XmlIgnore]
        public string XMLFileName { get; set; }

        public DixPackageFileList()
        {
        }

        public DixPackageFileList(string xmlFileName)
        {
            XMLFileName = xmlFileName;
        }

        /// <summary>
        /// Reads a list; its package files are taken to lie beside the XML file.
        /// </summary>
        public static DixPackageFileList CreateFromXmlFile(string xmlFile)
        {
            DixPackageFileList list = serializer.FromXmlFile(xmlFile);
            list.XMLFileName = Path.GetFileName(xmlFile);
            // GetFullPath makes the directory absolute: with working directory C:\Work,
            // "lists\A.xml" gives XMLFileName "A.xml" and directory C:\Work\lists with a separator
            // appended.
            list.PackageFileDirectory = DixTools.AppendDirectorySeparator(Path.GetDirectoryName(Path.GetFullPath(xmlFile)));
            // ZipFilePath is not stored, so without this step no entry could locate its zip.
            foreach (DixPackageFile packageFile in list.DixPackageFiles)
                packageFile.ZipFilePath = list.PackageFileDirectory;
            return list;
        }

        /// <summary>
        /// Copies the header and location but no entries; callers fill it.
        /// </summary>
        DixPackageFileList CreateEmptyCopy()
        {
            DixPackageFileList list = new DixPackageFileList(XMLFileName);
            list.ApplicationName = ApplicationName;
            list.ApplicationVersion = ApplicationVersion;
            list.ContentType = ContentType;
            list.PackageFileDirectory = PackageFileDirectory;
            return list;
        }

        public void AddDixPackageFiles(IDixPackageFileList dixPackageFileList)
        {
            // Adds the same entry objects, which keep their own ZipFilePath.
            foreach (IDixPackageFile packageFile in dixPackageFileList.GetPackageFiles())
                Add(packageFile);
        }

        /// <summary>
        /// The result shares its entries with this list and is empty when no entry has that
        /// component id.
        /// </summary>
        public IDixPackageFileList GetSubPackageListByComponentId(Guid componenetId)
        {
            DixPackageFileList list = CreateEmptyCopy();
            foreach (DixPackageFile packageFile in DixPackageFiles)
            {
                if (packageFile.ComponentId == componenetId)
                    list.Add(packageFile);
            }
            return list;
        }

        public IDixPackageFileList CopyPackageFiles(string destinationDirectory)
        {
            DixPackageFileList list = CreateEmptyCopy();
            // The copy points at the destination; each entry is rebuilt there with size and hash
            // recomputed from the copied file.
            list.PackageFileDirectory = DixTools.AppendDirectorySeparator(destinationDirectory);
            DixDirectory.Create(list.PackageFileDirectory);
            foreach (DixPackageFile packageFile in DixPackageFiles)
            {
                string destination = list.PackageFileDirectory + packageFile.ZipFileName;
                DixFile.Copy(packageFile.GetPathAndNameOfZipFile(), destination);
                // A new entry, so the entries of this list still point at the source files.
                DixPackageFile copy = new DixPackageFile();
                copy.SetPackageFileInfo(destination, packageFile);
                list.Add(copy);
            }
            return list;
        }

        public List<IDixPackageFile> GetPackageFiles()
        {
            // A new list on each call; changing it leaves DixPackageFiles as it is.
            return DixPackageFiles.ConvertAll<IDixPackageFile>(delegate(DixPackageFile packageFile) { return packageFile; });
        }

        public void RemovePackageFile(IDixPackageFile packageFile)
        {
            // Removes the first equal entry, or nothing if there is none; neither class shown
            // overrides Equals.
            DixPackageFiles.Remove((DixPackageFile)packageFile);
        }

        public string GetPathAndNameOfXmlFile()
        {
            return DixTools.AppendDirectorySeparator(PackageFileDirectory) + XMLFileName;
        }

        public void Add(IDixPackageFile packageFile)
        {
            DixPackageFiles.Add((DixPackageFile)packageFile);
        }

        public void SaveToXml()
        {
            // Both PackageFileDirectory and XMLFileName must be set before saving.
            serializer.ToXmlFile(this, GetPathAndNameOfXmlFile());
        }
    }
}

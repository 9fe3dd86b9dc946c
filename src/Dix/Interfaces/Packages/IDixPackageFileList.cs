using System;
using System.Collections.Generic;

namespace TordeRio.Dix.Interfaces.Packages
{
    /// <summary>
    /// Set of package files with application metadata, saved as XML.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixPackageFileList
    {
        /// <summary>
        /// Fügt eine DixPackageFileList zur eigenen hinzu.
        /// </summary>
        void AddDixPackageFiles(IDixPackageFileList dixPackageFileList);

        /// <summary>
        /// Gets a subset of this package list which contains all package with the given componentId.
        /// </summary>
        /// <param name="componenetId">The componentId to search.</param>
        /// <returns>The package subset.</returns>
        IDixPackageFileList GetSubPackageListByComponentId(Guid componenetId);

        /// <summary>
        /// Copies the files to destinationDirectory and returns a list for the copies.
        /// </summary>
        IDixPackageFileList CopyPackageFiles(string destinationDirectory);

        /// <summary>
        /// Returns the package files of this list.
        /// </summary>
        List<IDixPackageFile> GetPackageFiles();

        /// <summary>
        /// Removes one package file from the list.
        /// </summary>
        void RemovePackageFile(IDixPackageFile packageFile);

        /// <summary>
        /// Full path of the list's XML file.
        /// </summary>
        string GetPathAndNameOfXmlFile();

        /// <summary>
        /// Adds one package file to the list.
        /// </summary>
        void Add(IDixPackageFile packageFile);

        /// <summary>
        /// Application metadata written to the XML by SaveToXml.
        /// </summary>
        string ApplicationName { get; set; }

        string ApplicationVersion { get; set; }

        string ContentType { get; set; }

        /// <summary>
        /// Directory that holds the package files.
        /// </summary>
        string PackageFileDirectory { get; set; }

        /// <summary>
        /// Name of the XML file that SaveToXml writes.
        /// </summary>
        string XMLFileName { get; set; }  

        /// <summary>
        /// Creates new xml Files from the content of the IDixPackageFileList.
        /// </summary>
        void SaveToXml();
    }
}

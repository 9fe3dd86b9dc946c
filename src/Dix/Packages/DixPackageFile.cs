using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using TordeRio.Dix.Interfaces.Packages;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.Packages
{
    /// <summary>
    /// A package zip file with the description of the package in it.
    /// </summary>
    [ComVisible(false)]
    public class DixPackageFile : DixPackageInfo, IDixPackageFile
    {
        public long ZipFileSize { get; set; }
        public string ZipFileHashValue { get; set; }
        public string ZipFileName { get; set; }

        /// <summary>
        /// Directory of the zip file; not stored, a package file list sets it when it is read.
        /// </summary>
        [XmlIgnore]
        public string ZipFilePath { get; set; }

        public string GetPathAndNameOfZipFile()
        {
            return DixTools.AppendDirectorySeparator(ZipFilePath) + ZipFileName;
        }

        public bool IsPackageIdentical(string zipFile)
        {
            return File.Exists(zipFile) && ZipFileHashValue == new TordeRio.Dix.HashValue.HashValue().CalculateHashValueOfFile(zipFile);
        }

        /// <summary>
        /// Describes the zip file at the given path, made from the given package description.
        /// </summary>
        public void SetPackageFileInfo(string zipFile, IDixPackageInfo info)
        {
            SetPackageInfo(info);
            ZipFilePath = DixTools.AppendDirectorySeparator(Path.GetDirectoryName(zipFile));
            ZipFileName = Path.GetFileName(zipFile);
            ZipFileSize = new FileInfo(zipFile).Length;
            ZipFileHashValue = new TordeRio.Dix.HashValue.HashValue().CalculateHashValueOfFile(zipFile);
        }
    }
}

namespace TordeRio.Dix.Interfaces.Packages
{
    /// <summary>
    /// Die Datei eines Packages
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixPackageFile : IDixPackageInfo
    {
        /// <summary>
        /// Dateigröße des Pakets in Bytes
        /// </summary>
        long ZipFileSize { get; }

        /// <summary>
        /// Prüfsumme als String Format PackageHashValue
        /// Eindeutige Identifitation
        /// </summary>
        string ZipFileHashValue { get; }

        /// <summary>
        /// Zip file name. ZipFilePath holds the directory, and GetPathAndNameOfZipFile joins the
        /// two.
        /// </summary>
        string ZipFileName { get; }

        string ZipFilePath { get; }

        string GetPathAndNameOfZipFile();

        /// <summary>
        /// Compares this package with the given zip file.
        /// </summary>
        bool IsPackageIdentical(string zipFile);
    }
}

/*
 * Declares an archive component contract. It zips a directory, single files or file lists, unzips
 * everything or one file, and lists the names that match a mask. ZipDirectory, UnzipFile and
 * ZipFile each come with and without a password string. Progress reporting and two directory
 * options are read-write properties.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Errors;
using TordeRio.Dix.Interfaces.Progress;

namespace TordeRio.Dix.Interfaces.Zip
{
  /// <summary>
  /// Zip components that can navigate a directory structure and copy
  /// it's content in to an archive should implement this interface
  /// </summary>
  [ComVisible(false)]
  public interface IDixZip
  {
    IDixProgress Progress { get; set; }
    bool PreserveDirectoryName { get; set; }
    bool ExcludeVssFiles { get; set; }

    void ZipDirectory(string archive, string inpath, bool overwriteArchive);

    void ZipDirectory(string archive, string inpath, bool overwriteArchive, string password);

    void UnzipDirectory(string archive, string dest, string password);

    List<string> GetFileNames(string archive, string fileNameMask, string password);

    void UnzipFile(string archive, string destFolder, string whichFile, bool overwrite, string password);

    void UnzipFile(string archive, string destFolder, string whichFile, bool overwrite);

    void ZipFile(string archive, string sourceFolder, string whichFile, bool overwrite);

    void ZipFile(string archive, string sourceFolder, string whichFile, bool overwrite, string password);

    /// <summary>
    /// Unlike ZipFile, ZipFiles has no password overload and takes the file names as an array.
    /// </summary>
    void ZipFiles(string archive, string sourceFolder, string[] whichFiles, bool overwrite);

    void ZipFilesInDirectory(string archive, string path, bool overwriteArchive, string password);
  }
}

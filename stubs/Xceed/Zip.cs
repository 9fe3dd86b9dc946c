// Stand-in for the third-party zip library's archive API (Xceed.Zip: ZipArchive, ZipEvents), as
// DixZip calls it, handing the real work on to SharpZipLib. Entries are written with the zip
// format's (PKWARE) encryption when a password is set.
using System.Collections.Generic;
using System.IO;
using Xceed.FileSystem;
using SharpZip = ICSharpCode.SharpZipLib.Zip;

namespace Xceed.Zip
{
    public class ZipEvents : FileSystemEvents
    {
    }

    /// <summary>
    /// The root folder of a zip file on disk. Item names are shown as in the original library,
    /// from the archive root with a leading separator ("\bin\a.dll" on Windows).
    /// </summary>
    public class ZipArchive : AbstractFolder
    {
        private string archivePath;
        private string defaultEncryptionPassword;
        private string defaultDecryptionPassword;

        public ZipArchive(AbstractFile zipFile)
        {
            archivePath = zipFile.FullName;
        }

        public string DefaultEncryptionPassword
        {
            set { defaultEncryptionPassword = value; }
        }

        public string DefaultDecryptionPassword
        {
            set { defaultDecryptionPassword = value; }
        }

        public override string FullName
        {
            get { return Path.DirectorySeparatorChar.ToString(); }
        }

        public override AbstractFolder CreateFolder(string folderName)
        {
            return CreateFolder("", folderName);
        }

        public override AbstractFile GetFile(string fileName)
        {
            return new ZippedFile(this, EntryName(fileName));
        }

        internal override List<KeyValuePair<string, AbstractFile>> ListFiles(bool recursive)
        {
            return ListFiles("", recursive);
        }

        internal override void Receive(List<KeyValuePair<string, AbstractFile>> files, FileSystemEvents events, bool replaceExistingFiles)
        {
            Receive("", files, events, replaceExistingFiles);
        }

        internal static string EntryName(string name)
        {
            return name.Replace('\\', '/').Replace(Path.DirectorySeparatorChar, '/').TrimStart('/');
        }

        internal static string DisplayName(string entryName)
        {
            return Path.DirectorySeparatorChar + entryName.TrimEnd('/').Replace('/', Path.DirectorySeparatorChar);
        }

        private SharpZip.ZipFile Open(string password)
        {
            SharpZip.ZipFile zip = File.Exists(archivePath) ? new SharpZip.ZipFile(archivePath) : SharpZip.ZipFile.Create(archivePath);
            if (!string.IsNullOrEmpty(password))
                zip.Password = password;
            return zip;
        }

        /// <summary>
        /// Adds the folder entry to the archive at once, creating the archive file if needed.
        /// </summary>
        internal AbstractFolder CreateFolder(string prefix, string folderName)
        {
            string entryName = prefix + EntryName(folderName).TrimEnd('/') + "/";
            using (SharpZip.ZipFile zip = Open(null))
            {
                if (zip.FindEntry(entryName, true) < 0)
                {
                    zip.BeginUpdate();
                    zip.AddDirectory(entryName);
                    zip.CommitUpdate();
                }
            }
            return new ZippedFolder(this, entryName);
        }

        internal List<KeyValuePair<string, AbstractFile>> ListFiles(string prefix, bool recursive)
        {
            List<KeyValuePair<string, AbstractFile>> files = new List<KeyValuePair<string, AbstractFile>>();
            using (SharpZip.ZipFile zip = new SharpZip.ZipFile(archivePath))
            {
                foreach (SharpZip.ZipEntry entry in zip)
                {
                    string entryName = EntryName(entry.Name);
                    if (!entry.IsFile || !entryName.StartsWith(prefix, System.StringComparison.OrdinalIgnoreCase))
                        continue;
                    string relativeName = entryName.Substring(prefix.Length);
                    if (recursive || relativeName.IndexOf('/') < 0)
                        files.Add(new KeyValuePair<string, AbstractFile>(relativeName, new ZippedFile(this, entryName)));
                }
            }
            return files;
        }

        private class FileSource : SharpZip.IStaticDataSource
        {
            private AbstractFile file;

            public FileSource(AbstractFile file)
            {
                this.file = file;
            }

            public Stream GetSource()
            {
                return file.OpenRead();
            }
        }

        /// <summary>
        /// All files are added in one update of the archive; progress is reported as each one is
        /// queued.
        /// </summary>
        internal void Receive(string prefix, List<KeyValuePair<string, AbstractFile>> files, FileSystemEvents events, bool replaceExistingFiles)
        {
            using (SharpZip.ZipFile zip = Open(defaultEncryptionPassword))
            {
                zip.BeginUpdate();
                int processed = 0;
                foreach (KeyValuePair<string, AbstractFile> item in files)
                {
                    string entryName = prefix + EntryName(item.Key);
                    if (!replaceExistingFiles && zip.FindEntry(entryName, true) >= 0)
                        throw new IOException("The file " + DisplayName(entryName) + " already exists in " + archivePath + ".");

                    zip.Add(new FileSource(item.Value), entryName, SharpZip.CompressionMethod.Deflated);
                    if (events != null)
                        events.OnItemProgression(item.Value, ++processed, files.Count);
                }
                zip.CommitUpdate();
            }
        }

        /// <summary>
        /// Reads one entry into memory; a wrong password makes SharpZipLib throw a ZipException.
        /// </summary>
        internal Stream OpenEntry(string entryName)
        {
            using (SharpZip.ZipFile zip = Open(defaultDecryptionPassword))
            {
                int index = zip.FindEntry(entryName, true);
                if (index < 0)
                    throw new FileNotFoundException("The file " + DisplayName(entryName) + " is not in " + archivePath + ".");

                MemoryStream content = new MemoryStream();
                using (Stream entry = zip.GetInputStream(index))
                {
                    entry.CopyTo(content);
                }
                content.Position = 0;
                return content;
            }
        }
    }

    internal class ZippedFolder : AbstractFolder
    {
        private ZipArchive archive;
        private string prefix;

        public ZippedFolder(ZipArchive archive, string prefix)
        {
            this.archive = archive;
            this.prefix = prefix;
        }

        public override string FullName
        {
            get { return ZipArchive.DisplayName(prefix); }
        }

        public override AbstractFolder CreateFolder(string folderName)
        {
            return archive.CreateFolder(prefix, folderName);
        }

        public override AbstractFile GetFile(string fileName)
        {
            return new ZippedFile(archive, prefix + ZipArchive.EntryName(fileName));
        }

        internal override List<KeyValuePair<string, AbstractFile>> ListFiles(bool recursive)
        {
            return archive.ListFiles(prefix, recursive);
        }

        internal override void Receive(List<KeyValuePair<string, AbstractFile>> files, FileSystemEvents events, bool replaceExistingFiles)
        {
            archive.Receive(prefix, files, events, replaceExistingFiles);
        }
    }

    internal class ZippedFile : AbstractFile
    {
        private ZipArchive archive;
        private string entryName;

        public ZippedFile(ZipArchive archive, string entryName)
        {
            this.archive = archive;
            this.entryName = entryName;
        }

        public override string FullName
        {
            get { return ZipArchive.DisplayName(entryName); }
        }

        internal override Stream OpenRead()
        {
            return archive.OpenEntry(entryName);
        }
    }
}

// Stand-in for the third-party zip library's file system API (Xceed.FileSystem): disk files and
// folders, name filters and item progress events, as DixZip calls them. Zip archives are handled
// in stubs/Xceed/Zip.cs, which hands the real work on to SharpZipLib.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Xceed.FileSystem
{
    public abstract class FileSystemItem
    {
        public abstract string FullName { get; }

        internal string Name
        {
            get { return Path.GetFileName(FullName.TrimEnd('/', '\\')); }
        }
    }

    public abstract class AbstractFile : FileSystemItem
    {
        internal abstract Stream OpenRead();

        /// <summary>
        /// Copies the file into destination under its own name.
        /// </summary>
        public void CopyTo(AbstractFolder destination, bool replaceExistingFiles)
        {
            List<KeyValuePair<string, AbstractFile>> files = new List<KeyValuePair<string, AbstractFile>>();
            files.Add(new KeyValuePair<string, AbstractFile>(Name, this));
            destination.Receive(files, null, replaceExistingFiles);
        }
    }

    public abstract class AbstractFolder : FileSystemItem
    {
        public abstract AbstractFolder CreateFolder(string folderName);

        public abstract AbstractFile GetFile(string fileName);

        /// <summary>
        /// All files of this folder (and its subfolders when recursive), each with its path
        /// relative to this folder.
        /// </summary>
        internal abstract List<KeyValuePair<string, AbstractFile>> ListFiles(bool recursive);

        /// <summary>
        /// Writes each file under its relative path (key) below this folder.
        /// </summary>
        internal abstract void Receive(List<KeyValuePair<string, AbstractFile>> files, FileSystemEvents events, bool replaceExistingFiles);

        /// <summary>
        /// Files that match every filter.
        /// </summary>
        public AbstractFile[] GetFiles(FileSystemEvents events, object userData, bool recursive, params object[] filters)
        {
            return GetMatchingFiles(recursive, filters).ConvertAll(item => item.Value).ToArray();
        }

        /// <summary>
        /// Copies the matching files into destination, keeping their paths relative to this folder.
        /// </summary>
        public void CopyFilesTo(FileSystemEvents events, object userData, AbstractFolder destination, bool recursive, bool replaceExistingFiles, params object[] filters)
        {
            // userData is ignored in this stub, so it never reaches ItemProgression handlers; in
            // Xceed it is passed on to them in the event arguments.
            destination.Receive(GetMatchingFiles(recursive, filters), events, replaceExistingFiles);
        }

        private List<KeyValuePair<string, AbstractFile>> GetMatchingFiles(bool recursive, object[] filters)
        {
            List<KeyValuePair<string, AbstractFile>> files = ListFiles(recursive);
            files.RemoveAll(item => !Filter.MatchAll(item.Value, filters));
            return files;
        }
    }

    public class DiskFile : AbstractFile
    {
        private string fullName;

        public DiskFile(string fullName)
        {
            this.fullName = Path.GetFullPath(fullName);
        }

        public override string FullName
        {
            get { return fullName; }
        }

        internal override Stream OpenRead()
        {
            return File.OpenRead(fullName);
        }
    }

    public class DiskFolder : AbstractFolder
    {
        private string fullName;

        public DiskFolder(string fullName)
        {
            this.fullName = Path.GetFullPath(fullName);
        }

        public override string FullName
        {
            get { return fullName; }
        }

        public override AbstractFolder CreateFolder(string folderName)
        {
            DiskFolder folder = new DiskFolder(Path.Combine(fullName, folderName));
            Directory.CreateDirectory(folder.FullName);
            return folder;
        }

        public override AbstractFile GetFile(string fileName)
        {
            return new DiskFile(Path.Combine(fullName, fileName));
        }

        internal override List<KeyValuePair<string, AbstractFile>> ListFiles(bool recursive)
        {
            List<KeyValuePair<string, AbstractFile>> files = new List<KeyValuePair<string, AbstractFile>>();
            string root = fullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (string file in Directory.GetFiles(root, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                files.Add(new KeyValuePair<string, AbstractFile>(file.Substring(root.Length), new DiskFile(file)));
            }
            return files;
        }

        internal override void Receive(List<KeyValuePair<string, AbstractFile>> files, FileSystemEvents events, bool replaceExistingFiles)
        {
            int processed = 0;
            foreach (KeyValuePair<string, AbstractFile> item in files)
            {
                string target = Path.Combine(fullName, item.Key.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar));
                if (!replaceExistingFiles && File.Exists(target))
                    throw new IOException("The file " + target + " already exists.");

                using (Stream source = item.Value.OpenRead())
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (FileStream destination = File.Create(target))
                    {
                        source.CopyTo(destination);
                    }
                }
                if (events != null)
                    events.OnItemProgression(item.Value, ++processed, files.Count);
            }
        }
    }

    public abstract class Filter
    {
        internal abstract bool IsItemMatch(FileSystemItem item);

        internal static bool MatchAll(FileSystemItem item, object[] filters)
        {
            // Each filter must be a Filter object. A plain wildcard string such as "*.txt" makes
            // this cast throw InvalidCastException in this stub, whereas Xceed accepts such a
            // string as a name filter.
            foreach (Filter filter in filters)
            {
                if (!filter.IsItemMatch(item))
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Matches item names against a wildcard mask ('*' any run of characters, '?' one character),
    /// ignoring case.
    /// </summary>
    public class NameFilter : Filter
    {
        private Regex mask;

        public NameFilter(string name)
        {
            mask = new Regex("^" + Regex.Escape(name).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
        }

        internal override bool IsItemMatch(FileSystemItem item)
        {
            return mask.IsMatch(item.Name);
        }
    }

    public class NotFilter : Filter
    {
        private Filter filter;

        public NotFilter(string name)
        {
            filter = new NameFilter(name);
        }

        internal override bool IsItemMatch(FileSystemItem item)
        {
            return !filter.IsItemMatch(item);
        }
    }

    public class ProgressionInfo
    {
        private long processed;
        private long total;

        internal ProgressionInfo(long processed, long total)
        {
            this.processed = processed;
            this.total = total;
        }

        public long Processed
        {
            get { return processed; }
        }

        public long Total
        {
            get { return total; }
        }
    }

    public class ItemProgressionEventArgs : EventArgs
    {
        private FileSystemItem currentItem;
        private ProgressionInfo allItems;

        internal ItemProgressionEventArgs(FileSystemItem currentItem, ProgressionInfo allItems)
        {
            this.currentItem = currentItem;
            this.allItems = allItems;
        }

        public FileSystemItem CurrentItem
        {
            get { return currentItem; }
        }

        public ProgressionInfo AllItems
        {
            get { return allItems; }
        }
    }

    public delegate void ItemProgressionEventHandler(object sender, ItemProgressionEventArgs e);

    /// <summary>
    /// ItemProgression is raised once for each item after it has been copied.
    /// </summary>
    public class FileSystemEvents
    {
        public event ItemProgressionEventHandler ItemProgression;

        internal void OnItemProgression(FileSystemItem item, long processed, long total)
        {
            ItemProgressionEventHandler handler = ItemProgression;
            if (handler != null)
                handler(this, new ItemProgressionEventArgs(item, new ProgressionInfo(processed, total)));
        }
    }
}

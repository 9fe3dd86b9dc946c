/*
 * Wraps Xceed.Zip archive work behind IDixZip: zipping a folder, the files in a folder, single or
 * chosen files, unzipping, and listing entries. Every public operation follows one sequence. It
 * starts progress, may delete the old archive, and calls CreateZipObject to open a new ZipArchive
 * over a DiskFile. It sets the passwords only when they are non-empty, then copies with filters.
 * Copy calls that receive Events raise ItemProgression, which updates currentFileName and forwards
 * counts to the optional IDixProgress. Zip, Events and currentFileName are instance fields that
 * each call replaces, so overlapping calls on one instance would share them.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Xceed.Zip;
using Xceed.FileSystem;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Interfaces.Zip;
using TordeRio.Dix.Interfaces.Progress;

namespace TordeRio.Dix.XCeedZip
{
    internal class DixZip : IDixZip
    {
        /// <summary>
        /// Adds the platform separator only when it is missing, so "C:\a" becomes "C:\a\" and
        /// "C:\a\" stays the same. A null string throws on EndsWith.
        /// </summary>
        public static string AppendDirectorySeparator(
            string s )
            {
            return s.EndsWith(Path.DirectorySeparatorChar.ToString ()) 
                ? s 
                : s + Path.DirectorySeparatorChar;
            }

        /// <summary>
        /// When true, ZipDirectory stores the contents under a top-level archive folder named after
        /// the last segment of the source path.
        /// </summary>
        private	bool	preserveDirectoryName = true;
        public	bool	PreserveDirectoryName
        {
            get { return preserveDirectoryName;}
            set { preserveDirectoryName = value;}
        }

        
        /// <summary>
        /// When true, the two ZipDirectory and ZipFilesInDirectory copy paths add a NotFilter on
        /// "*scc". ZipFiles and the unzip methods do not apply it.
        /// </summary>
        private bool				excludeVssFiles = false;
        public	bool				ExcludeVssFiles
        {
            get { return excludeVssFiles;}
            set { excludeVssFiles = value;}	
        }

        /// <summary>
        /// Optional. While it is null, both BeginProgress and UpdateProgress return at once and
        /// nothing is reported.
        /// </summary>
        IDixProgress progress = null;
        public IDixProgress Progress
        {
            get { return progress; }
            set { progress = value; }
        }
        /// <summary>
        /// Xceed's Licenser key is static, so setting it here affects the whole process and must
        /// come before any archive object is created.
        /// </summary>
        public DixZip()
        {
            Xceed.Zip.Licenser.LicenseKey = LicenseKey;
            Xceed.FileSystem.Licenser.LicenseKey = LicenseKey;
        }

        string currentFileName = null;
        internal ZipArchive Zip = null;
        ZipEvents Events = null;
        /// <summary>
        /// Replaces Zip and Events with new objects and drops the previous ones. Every operation
        /// calls this before it touches Zip.
        /// </summary>
        public void CreateZipObject(Xceed.FileSystem.AbstractFile file)
		{
			Zip = new Xceed.Zip.ZipArchive(file);

			Events = new ZipEvents();
			Events.ItemProgression += new Xceed.FileSystem.ItemProgressionEventHandler(Events_ItemProgression);
		}

		internal const string LicenseKey = "<XCEED_LICENSE_KEY>";
		/// <summary>
		/// Records the item name before reporting, because UpdateProgress reads it from the field.
		/// </summary>
		private void Events_ItemProgression(object sender, Xceed.FileSystem.ItemProgressionEventArgs e)
		{
            currentFileName = e.CurrentItem.FullName;
			UpdateProgress(e);
		}


        /// <summary>
        /// Reports processed and total item counts, cast to int, with only the file-name part:
        /// "\docs\a.txt" shows as "a.txt". It sends nothing once the progress object reports an
        /// abort.
        /// </summary>
        private void UpdateProgress(Xceed.FileSystem.ItemProgressionEventArgs e)
        {
            if (Progress == null)
                return;
			if ( !progress.IsAborted )
			{
				progress.SetProgress( (int)e.AllItems.Processed, (int)e.AllItems.Total, Path.GetFileName(currentFileName));
			}
        }

        /// <summary>
        /// Resets the display to 0 of 100 before any item events arrive. EndProgress does nothing,
        /// so the last reported event stays shown.
        /// </summary>
        private void BeginProgress()
        {
			if (Progress == null)
				return;
            progress.SetProgress(0, 100);
        }
        private void EndProgress()
        {
        }

        public void ZipDirectory (string archive, string path, bool overwriteArchive) 
		{
			ZipDirectory(archive, path, overwriteArchive, "");
		}

        private void AddExcludeFilters(List<Filter> filters)
        {
            if (ExcludeVssFiles)
                {
                filters.Add(new Xceed.FileSystem.NotFilter("*scc"));
                }
        }
        /// <summary>
        /// Copies the filters into an object array in the same order, for the filter argument of
        /// CopyFilesTo and GetFiles. An empty list gives an empty array.
        /// </summary>
        private object[] GetObjectArray(List<Filter> filters)
        {
            object[] ret = new object[filters.Count];
            int i = 0;
            foreach (object obj in filters)
            {
                ret[i++] = obj;
            }
            return ret;
        }
		public void ZipDirectory (string archive, string inpath, bool overwriteArchive, string password) 
		{
			BeginProgress ();

			
			
            // remove trailing slash charcter, if any
			string path = Path.GetFullPath(inpath);
            // Stripping the trailing separator lets LastIndexOf find the parent separator:
            // "C:\data\logs\" becomes "C:\data\logs", named "logs".
            if (path.EndsWith(Path.DirectorySeparatorChar.ToString()))
			    path = path.Substring(0, path.Length-1);

            // Without overwrite, an existing archive file is opened rather than removed.
            if (overwriteArchive)
                {
                if (System.IO.File.Exists (archive))
                    DixFile.Delete (archive);
                }

			Xceed.FileSystem.DiskFile diskFile = new Xceed.FileSystem.DiskFile (archive);
			CreateZipObject (diskFile);
            if (password != "")
                {
                Zip.DefaultEncryptionPassword = password;
			    Zip.DefaultDecryptionPassword = password;
                }
			
            List<Filter>	filters = new List<Filter> ();
            Xceed.FileSystem.DiskFolder	diskFolder = new DiskFolder (path);
            Xceed.FileSystem.AbstractFolder zipFolder = Zip; 
            if (PreserveDirectoryName)
                {
                // A drive root such as "C:\" trims to "C:", has no separator and throws here.
                int ndx = path.LastIndexOf (Path.DirectorySeparatorChar);
                if (ndx <= 0)
                    throw new Exception ("Zip Last Index of Path is < 0)");

                string name = path.Substring (ndx + 1);
                zipFolder = Zip.CreateFolder (name);
                }
            // The "*" name filter takes every file. AddExcludeFilters may append the scc
            // exclusion, and a file must pass all filters.
            filters.Add(new Xceed.FileSystem.NameFilter("*"));
            AddExcludeFilters(filters);

			// Arguments are the events, the "Zipping" user data, the destination, recursive, and
			// true to replace same-named items.
			diskFolder.CopyFilesTo (						
				Events,
                "Zipping",
				zipFolder, 
                true,   // recursive 
				true,
				GetObjectArray (filters)
				);
			EndProgress ();
		}

		public void ZipFilesInDirectory (string archive, string path, bool overwriteArchive) 
		{
			ZipFilesInDirectory (archive, path, overwriteArchive, "");
		}
		/// <summary>
		/// Unlike ZipDirectory, this does not normalize the path or create a wrapping folder, and
		/// it is not recursive. Only the files directly in path go into the archive root.
		/// </summary>
		public void ZipFilesInDirectory (string archive, string path, bool overwriteArchive, string password) 
		{
			BeginProgress ();

			if (overwriteArchive)
			{
                if (System.IO.File.Exists (archive))
					DixFile.Delete (archive);
			}

			Xceed.FileSystem.DiskFile diskFile = new Xceed.FileSystem.DiskFile (archive);
			CreateZipObject (diskFile);
            if (password != "")
            {
                Zip.DefaultEncryptionPassword = password;
                Zip.DefaultDecryptionPassword = password;
            }

            List<Filter> filters = new List<Filter>();
            Xceed.FileSystem.DiskFolder diskFolder = new DiskFolder(path);
            filters.Add(new Xceed.FileSystem.NameFilter("*"));
            AddExcludeFilters(filters);

            diskFolder.CopyFilesTo(
				Events,
                "Zipping",
				Zip, 
                false,  // recursive
				true,
				GetObjectArray (filters)
				);
			EndProgress ();
		}

		public void UnzipDirectory (string archive, string dest) 
		{
			UnzipDirectory (archive, dest, "");
		}
		/// <summary>
		/// Extracts the whole archive recursively into dest, replacing existing files. Only the "*"
		/// filter is used, so ExcludeVssFiles has no effect here.
		/// </summary>
		public void UnzipDirectory (string archive, string dest, string password) 
		{
			BeginProgress ();

			Xceed.FileSystem.DiskFile diskFile = new Xceed.FileSystem.DiskFile (archive);	 
			CreateZipObject (diskFile);
            if (password != "")
            {
                Zip.DefaultEncryptionPassword = password;
                Zip.DefaultDecryptionPassword = password;
            }
			Xceed.FileSystem.DiskFolder	diskFolder = new DiskFolder (dest);
            List<Filter> filters = new List<Filter> ();
            filters.Add(new Xceed.FileSystem.NameFilter ("*"));
			Zip.CopyFilesTo (
			Events,
                "Zipping",
			diskFolder, 
			true, // recursive
			true,
			GetObjectArray (filters)
			);

			EndProgress ();
		}

		public void ZipFile (string archive, string sourceFolder, string whichFile, bool overwrite) 
		{
			ZipFile (archive, sourceFolder, whichFile, overwrite, "");
		}
		public void ZipFile (string archive, string sourceFolder, string whichFile, bool overwrite, string password) 
		{
 			BeginProgress ();

			sourceFolder = System.IO.Path.GetFullPath (sourceFolder);

			if (overwrite)
			{
                if (System.IO.File.Exists (archive))
					DixFile.Delete (archive);
			}

			Xceed.FileSystem.DiskFile diskFile = new Xceed.FileSystem.DiskFile (archive);	 
			CreateZipObject (diskFile);

            if (password != "")
            {
                Zip.DefaultEncryptionPassword = password;
                Zip.DefaultDecryptionPassword = password;
            }

			DiskFile sourceFile = new DiskFile (AppendDirectorySeparator (Path.GetFullPath (sourceFolder)) + whichFile);

			// A relative subpath in whichFile decides where the file goes: "bin\app.dll" goes into
			// an archive folder "bin", while "app.dll" gives "" and goes to the root.
			string path = Path.GetDirectoryName (whichFile);
 
			AbstractFolder zipFolder;
			if (path.Length == 0)
				zipFolder = Zip;
			else
				zipFolder = Zip.CreateFolder (path);

			// No events object is passed, so only BeginProgress's 0 of 100 is reported.
			sourceFile.CopyTo (zipFolder, true);

			EndProgress ();
		}

        public void ZipFiles(string archive, string sourceFolder, string[] whichFiles, bool overwrite)
        {
            ZipFiles(archive, sourceFolder, whichFiles, overwrite, "");
        }
		/// <summary>
		/// Each name in whichFiles is copied with its own name filter (a file must match every
		/// filter given together), and only the top level of sourceFolder is searched. Subfolder
		/// paths in names are not kept.
		/// </summary>
		public void ZipFiles (string archive, string sourceFolder, string[] whichFiles, bool overwrite, string password) 
		{
			BeginProgress ();

			if (overwrite)
			{
                if (System.IO.File.Exists (archive))
					DixFile.Delete (archive);
			}
			
			sourceFolder = System.IO.Path.GetFullPath (sourceFolder);

			Xceed.FileSystem.DiskFile diskFile = new Xceed.FileSystem.DiskFile (archive);	 
			CreateZipObject (diskFile);

            if (password != "")
            {
                Zip.DefaultEncryptionPassword = password;
                Zip.DefaultDecryptionPassword = password;
            }

            DiskFolder sourceDiskFolder = new DiskFolder(sourceFolder);
            // Each pattern makes its own CopyFilesTo call. A file that matches two patterns is
            // copied twice, and the second copy replaces the first.
            foreach (string whichFile in whichFiles)
            {
				sourceDiskFolder.CopyFilesTo (
					Events,
					"Zipping",
					Zip, 
					false, // recursive
					true,
					new Xceed.FileSystem.NameFilter(whichFile)
					);
            }

			EndProgress ();
		}

		public void UnzipFile (string archive, string destFolder, string whichFile, bool overwrite) 
		{
			UnzipFile (archive, destFolder, whichFile, overwrite, "");
		}
		public void UnzipFile (string archive, string destFolder, string whichFile, bool overwrite, string password) 
		{
			BeginProgress ();

			destFolder = System.IO.Path.GetFullPath (destFolder);
			// Joined directly, so destFolder needs a trailing separator: "C:\out\" plus "a.txt"
			// gives "C:\out\a.txt".
			string fullDestinationPathAndName = destFolder + whichFile;

			Xceed.FileSystem.DiskFile diskFile = new Xceed.FileSystem.DiskFile (archive);	 
			CreateZipObject (diskFile);
            if (password != "")
            {
                Zip.DefaultEncryptionPassword = password;
                Zip.DefaultDecryptionPassword = password;
            }

			if (overwrite)
			{
				if (System.IO.File.Exists (fullDestinationPathAndName))
					DixFile.Delete (fullDestinationPathAndName);
			}

            // The target folder comes from the joined path, so "docs\a.txt" extracts into
            // destFolder\docs, and the entry is looked up by that same relative name.
            Xceed.FileSystem.DiskFolder diskFolder = new DiskFolder(Path.GetDirectoryName(fullDestinationPathAndName));
			Zip.GetFile (whichFile).CopyTo (diskFolder, overwrite);
			
			EndProgress ();
		}

		/// <summary>
		/// Recursively lists the entries that match fileNameMask. An empty archive or no matches
		/// gives an empty list.
		/// </summary>
		public List<string> GetFileNames (string archive, string fileNameMask, string password) 
		{
			BeginProgress ();

			Xceed.FileSystem.DiskFile diskFile = new Xceed.FileSystem.DiskFile (archive);	 
			CreateZipObject (diskFile);
			if (password != "")
			{
				Zip.DefaultEncryptionPassword = password;
				Zip.DefaultDecryptionPassword = password;
			}
 
            List<Filter> filters = new List<Filter> ();
            filters.Add(new Xceed.FileSystem.NameFilter (fileNameMask));

			AbstractFile[] files;

			files = Zip.GetFiles (Events, "GetFiles", true, GetObjectArray (filters));
			List<string> names = new List<string> ();

            foreach (AbstractFile file in files)
            {
                string fullName = file.FullName;
                // Archive full names begin with a separator, which is removed: "\docs\a.txt"
                // becomes "docs\a.txt".
                if (fullName.StartsWith ( Path.DirectorySeparatorChar.ToString ()))
                    fullName = fullName.Substring (1);

                names.Add (fullName);
            }

			EndProgress ();

			return names;
		}
    }
}

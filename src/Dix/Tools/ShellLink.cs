namespace TordeRio.Dix.Tools
{
	using System;
	using System.Runtime.InteropServices;
	using System.Collections.Generic;
	using System.IO;

	using Interop.IWshRuntimeLibrary;
	using TordeRio.Dix.Tools;

	/// <summary>
	/// A class for creating shortcuts/shell links.
	/// </summary>
	[ComVisible(false)]
	public class ShellLink
	{
		// private members

		private FolderMode folderMode = FolderMode.Directory;
		private Environment.SpecialFolder specialFolder;
		private string targetPath = "";
		private string folder = "";
		private string wshSpecialFolder = "";
		private string iconPath = "";
		private string linkName = "";
		private WshShell _shell;

		// Public Member Variables

		/// <summary>
		/// Gets or sets the arguments passed to the target of the link.
		/// </summary>
		public string Arguments { get; set; }

		/// <summary>
		/// Gets or sets the file the link points to.
		/// </summary>
		public string TargetPath
		{
			set
			{
				targetPath = value;
			}
			get
			{
				return targetPath;
			}
		}

		/// <summary>
		/// Gets or sets the directory in which the link will be saved.
		/// </summary>
		public string Folder
		{
			set
			{
				folderMode = FolderMode.Directory;
				folder = value;
			}
			get
			{
				return folder;
			}
		}

		/// <summary>
		/// Gets or sets the special folder path
		/// </summary>
		public Environment.SpecialFolder SpecialFolder
		{
			set
			{
				folderMode = FolderMode.SpecialFolder;
				specialFolder = value;
			}
			get
			{
				return specialFolder;
			}
		}

		/// <summary>
		/// Gets or sets the WshSpecialFolder Path. Use GetSpecialFolder constants.
		/// </summary>
		public string WshSpecialFolder
		{
			set
			{
				folderMode = FolderMode.WshSpecialFolder;
				wshSpecialFolder = value;
			}
			get { return wshSpecialFolder; }
				
		}

		/// <summary>
		/// Gets or sets the file to the icon. Defaults to an empty string.
		/// </summary>
		public string IconPath
		{
			set
			{
				iconPath = value;
			}
			get
			{
				return iconPath;
			}
		}

		/// <summary>
		/// Gets or sets the name of the link to create. 
		/// Only the Name is necessary; the ".lnk" extention is automatically appended to the name.
		/// </summary>
		public string LinkName
		{
			get
			{
				return linkName;
			}
			set
			{
				linkName = value;
			}
		}

		// Private Properties

		private WshShell shell
		{
			get
			{
				// The shell object is made on first use and kept for later calls on this instance.
				if (_shell == null)
					_shell = new WshShellClass();
				return _shell;
			}
		}


		/// <summary>
		/// Gets a list of all shortcut (.lnk) files in a directory
		/// </summary>
		/// <param name="directory"></param>
		/// <returns></returns>
		public static List<IWshShortcut> GetAllLinks(string directory)
		{
			WshShell wsh = new WshShellClass();

			List<IWshShortcut> links = new List<IWshShortcut>();

			// Only the top directory is searched, with no subfolders.
			string[] lnks = Directory.GetFiles(directory, "*.lnk");

			foreach (string lnk in lnks)
			{
				FileInfo fileInfo = new FileInfo(lnk);
				// CreateShortcut opens an existing .lnk file here, and anything that does not come
				// back as a shortcut is skipped.
				IWshShortcut s = wsh.CreateShortcut(fileInfo.FullName) as IWshShortcut;
				if (s != null)
					links.Add(s);
			}
			return links;
		}

		/// <summary>
		/// Returns a list of all links in a directory that target a file with a given name.
		/// If a link starts pointed to d:/blah/one.exe it will match the exeFileName "one.exe" 
		/// or the exeFileName "d:/blah/one.exe" but not the exeFileName "two.exe".
		/// </summary>
		/// <param name="directory"></param>
		/// <param name="exeFileName"></param>
		/// <returns></returns>
		public static List<string> GetLinkPathsTargetingExeFileName(string directory, string exeFileName)
		{
			List<string> matchingLinks = new List<string>();

			foreach (IWshShortcut shortcut in GetAllLinks(directory))
			{
				// Matching is a case-insensitive suffix test, so "one.exe" also matches a target
				// ending in "bone.exe"; links with no target give an empty path and match only an
				// empty name.
				if (shortcut.TargetPath.ToLower().EndsWith(exeFileName.ToLower()) == true)
					matchingLinks.Add(shortcut.FullName);
			}

			return matchingLinks;
		}

		/// <summary>
		/// Returns the target directory based on what folder mode we're in.
		/// If we're in a special folder mode, this will return the resulting
		/// path in the special folder mode.
		/// </summary>
		/// <returns></returns>
		public string GetFolder()
		{
			string dir = Folder;

			// The last folder setter called decides the mode; Folder is used when neither special
			// folder setter was called.
			switch (folderMode)
			{
				case FolderMode.SpecialFolder:
					dir = Environment.GetFolderPath(SpecialFolder);
					break;
				case FolderMode.WshSpecialFolder:
					// Item takes its key by ref as an object, so the string is boxed into a local
					// first.
					object folderName = wshSpecialFolder;
					dir = shell.SpecialFolders.Item(ref folderName) as string;
					break;
			}

			// A trailing separator is added here because callers join the result with a bare file
			// name.
			dir = DixTools.AppendDirectorySeparator(dir);
			return dir;
		}

		// Methods

		/// <summary>
		/// Creates a Shell Link (i.e. shortcut) to the target file in the folder,
		/// named after LinkName without its extension plus ".lnk".
		/// An existing link with that name is replaced.
		/// </summary>
		public void CreateLink()
		{
			// Only the file name without extension is kept, so "Tools.exe" and "Tools" both give
			// "Tools.lnk" and any folder part of LinkName is dropped.
			string linkPath = GetFolder() + Path.GetFileNameWithoutExtension(LinkName) + ".lnk";

			// The old link is removed first so that a shortcut with this name is rebuilt from the
			// current settings rather than reopened.
			if (File.Exists(linkPath) == true)
				DixFile.Delete(linkPath);

			IWshShortcut link = (IWshShortcut)shell.CreateShortcut(linkPath);

			link.TargetPath = this.TargetPath;
			link.Arguments = this.Arguments;
			// A window style of 1 opens the target in a normal window.
			link.WindowStyle = 1;
			// The working directory is the target's own directory, so a target without a directory
			// part gives an empty or null working directory.
			link.WorkingDirectory = Path.GetDirectoryName(this.TargetPath);


			// An empty IconPath leaves the icon unset, so the shortcut shows the target's own
			// icon.
			if (IconPath.Length > 0)
				link.IconLocation = this.IconPath;

			link.Save();
		}

		/// <summary>
		/// Deletes the linkPath
		/// </summary>
		public void DeleteLink()
		{
			// The path is built the same way as in CreateLink, so the same settings find the link
			// it made.
			string linkPath = GetFolder() + Path.GetFileNameWithoutExtension(LinkName) + ".lnk";

			if (File.Exists(linkPath))
				DixFile.Delete(linkPath);
			else
				System.Diagnostics.Trace.WriteLine("Could not find link Path: " + linkPath, "ShellLink");
		}

		/// <summary>
		/// Returns true if the link can be found
		/// </summary>
		/// <param name="directoryPath"></param>
		/// <param name="linkName"></param>
		/// <returns></returns>
		public static bool Exists(string directoryPath, string linkName)
		{
			// Uses the same name rule as CreateLink, so the extension of linkName is ignored.
			string linkPath = DixTools.AppendDirectorySeparator(directoryPath) + System.IO.Path.GetFileNameWithoutExtension(linkName) + ".lnk";
			return System.IO.File.Exists(linkPath);
		}

		/// <summary>
		/// Returns true if the link can be found
		/// </summary>
		/// <param name="specialFolder"></param>
		/// <param name="linkName"></param>
		/// <returns></returns>
		public static bool Exists(Environment.SpecialFolder specialFolder, string linkName)
		{
			return Exists(Environment.GetFolderPath(specialFolder), linkName);
		}

	}
}

/*
 * Holds one installed application's facts, taken from the registry, as a row of the deinstaller's
 * grid, and works out where that application lives on disk. GetColumnInfo defines three columns
 * whose keys GetValue maps back to properties, and SetValue lets only the Selected checkbox
 * change. GetApplicationInstallDirectory builds the folder from InstallationFolder or the global
 * install directory, plus the name and, where used, the version. The info-file readers and
 * GetApplicationDeinstallerExePath both start from that folder, so ApplicationName,
 * InstallationFolder and InstalledVersion must be set before they are called. Failures while
 * reading the info file are traced and swallowed.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using TordeRio.Dix.Application;
using TordeRio.Dix.Tools.Installer.Registry;
using TordeRio.TelveRix;
using TordeRio.TelveRix.Info;
using TordeRio.Dix.Interfaces;
using TordeRio.Dix.InstallerApplication.Component.Text;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Deinstaller.States;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.DataGrid;
using TordeRio.Dix.InstallerApplication.Tools;
using TordeRio.Dix.Interfaces.Application;


namespace TordeRio.Dix.InstallerApplication.Deinstaller
{
	class ApplicationDeinstallInfo : IDataCollectionItemAdapter
	{
		/// <summary>
		/// Column keys shared by GetColumnInfo and the adapter's GetValue switch; a key that
		/// GetValue does not know produces a null cell.
		/// </summary>
		private const string SelectedKey = "Selected";
		private const string DisplayNameKey = "DisplayName";
		private const string DataDisplayNameKey = "DataDisplayName";
		private const string VersionKey = "Version";
		private const string InstalledVersionKey = "InstalledVersion";
		private const string InstalledDataVersionKey = "InstalledDataVersion";
		
		/// <summary>
		/// When set, this name is used for the default deinstaller executable instead of
		/// ApplicationName; see GetOriginalApplicationName.
		/// </summary>
		public string OriginalApplicationName
		{
			get;set;
		}

		/// <summary>
		/// Bound to the checkbox column; it is written by the grid through SetValue and by the
		/// selection helpers in DeinstallerData.
		/// </summary>
		public bool Selected = false;
		
		public string DisplayInstalledVersion
		{
			get { return VersionTool.GetServicePackVersionString(InstalledVersion); }
		}

		/// <summary>
		/// Honored only when the global support for unversioned directories is enabled; otherwise
		/// ApplicationUsesDirectoryWithVersionNumber returns true whatever this holds.
		/// </summary>
		public bool   ApplicationDirectoryContainsVersionNumber = true;
		/// <summary>
		/// The -installationfolder the application was installed into, else empty.
		/// </summary>
		public string InstallationFolder = "";
		public string ApplicationDisplayName = "";
		public string ApplicationName = "";
		public System.Version InstalledVersion = new System.Version(0,0,0,0);
		public System.Version InstalledDataVersion = new System.Version(0,0,0,0);
		public System.Version RequiredCoreVersion = new Version(0,0,0,0);
		public string InstalledDataContent = "";

		public string DisplayInstalledDataVersion 
		{
			get {
				string displayInstalledDataVersion = "V" + InstalledDataVersion.ToString();
				if (String.IsNullOrEmpty(InstalledDataContent))
					return displayInstalledDataVersion;
				return InstalledDataContent + " " + displayInstalledDataVersion;
			}
		}
		public string ApplicationDataDisplayName 
		{
			get { return ApplicationDisplayName + " " + DIX.Text.Special.ApplicationData;}
		}

		public System.Version InstalledBaseVersion
		{
			get
			{
				return new System.Version(InstalledVersion.Major, InstalledVersion.Minor, InstalledVersion.Build, 0);
			}
		}

		public bool IsCoreApplication()
		{
			return string.Equals(ApplicationName, DixApplicationNames.CoreApplication, StringComparison.OrdinalIgnoreCase);
		}

		public ApplicationDeinstallInfo()
		{
		}

		public static DataGridColumnInfos GetColumnInfo(DeinstallerMode mode)
		{
			DataGridColumnInfos cis = new DataGridColumnInfos();

			DataGridColumnInfo ci;
			// The first column is the editable checkbox bound to Selected and has no caption.
			cis.Add(ci = new DataGridColumnInfo());
			ci.Type = typeof(bool);
			ci.Key = SelectedKey;
			ci.Caption = "";
			ci.Width = 24;
			ci.ReadOnly = false;

			cis.Add(ci = new DataGridColumnInfo());
			// Any mode other than Deinstall gets the data view: the data display name and the
			// installed data version.
			if (mode == DeinstallerMode.Deinstall)
			{
				ci.Key = DisplayNameKey;
				ci.Caption = DIX.Text.Data.ApplicationGridCaption;
			}
			else
			{
				ci.Key = DataDisplayNameKey;
				ci.Caption = DIX.Text.Special.ApplicationData;
			}

			ci.Width = 205;

			cis.Add(ci = new DataGridColumnInfo());
			if (mode == DeinstallerMode.Deinstall)
			{
				ci.Key = InstalledVersionKey;
			}
			else
			{
				ci.Key = InstalledDataVersionKey;
			}
			ci.Width = 120;
			ci.Caption = DIX.Text.Data.ApplicationInstalledVersionCaption;

			return cis;
		}

		public bool ApplicationUsesDirectoryWithVersionNumber()
		{
			if (!Globals.ApplicationDirectoryWithNoVersionNumberSupportEnabled)
			{
				return true;
			}
			return ApplicationDirectoryContainsVersionNumber;
		}

		public string GetApplicationInstallDirectory()
		{
			System.Version installedAppVersion = InstalledBaseVersion;

			string s = InstallationFolder.Length > 0 ? DixTools.AppendDirectorySeparator(InstallationFolder) : Globals.Directories.GetInstallDirectory();
			if (ApplicationUsesDirectoryWithVersionNumber())
			{
				s = s + ApplicationName + '.' + installedAppVersion.ToString(4);
			}
			else
			{
				s = s + ApplicationName;
			}
			// Mono lists registry key names in lower case: the installed folder keeps the application's own case.
			if (!Directory.Exists(s) && Directory.Exists(Path.GetDirectoryName(s)))
			{
				// Takes the first sibling folder whose name matches ignoring case; if none
				// matches, the constructed path is kept.
				s = Array.Find(Directory.GetDirectories(Path.GetDirectoryName(s)), d => string.Equals(Path.GetFileName(d), Path.GetFileName(s), StringComparison.OrdinalIgnoreCase)) ?? s;
			}
			return DixTools.AppendDirectorySeparator(s);
		}

		public string GetApplicationDataInstallDirectory()
		{
			string s = Globals.Directories.GetInstallDirectory() + DixDirectories.GetApplicationDataSubDirectory(ApplicationName);
			// Mono lists registry key names in lower case: the data folder keeps the application's own case.
			string folder = s.TrimEnd('\\', '/');
			if (!Directory.Exists(s) && Directory.Exists(Path.GetDirectoryName(folder)))
			{
				s = DixTools.AppendDirectorySeparator(Array.Find(Directory.GetDirectories(Path.GetDirectoryName(folder)), d => string.Equals(Path.GetFileName(d), Path.GetFileName(folder), StringComparison.OrdinalIgnoreCase)) ?? folder);
			}
			return s;
		}

		public void ReadApplicationDisplayNameFromApplicationInfoXml()
		{
			try
			{
				string AppInfoFile = GetApplicationInstallDirectory() + DixApplicationInfo.ApplicationInfoFileName;
				if (File.Exists(AppInfoFile))
				{
					DixApplicationInfo appInformation;
					appInformation = DixApplicationInfo.Serializer.FromXmlFile(AppInfoFile);
					// The name is replaced only when the file gives one; otherwise the
					// registry-based name set by the caller stays.
					if (appInformation.ApplicationDisplayName.Length > 0)
					{
						ApplicationDisplayName = ApplicationDisplayNames.GetApplicationDisplayName(appInformation.ApplicationName, appInformation.ApplicationDisplayName);
					}
				}
			}
			catch (Exception e)
			{
				// A missing or unreadable file leaves ApplicationDisplayName as it was.
				DixTrace.WriteException(e, "ApplicationDeinstallInfo");
			}
		}
		
		private string GetOriginalApplicationName()
		{
			if (!string.IsNullOrEmpty(OriginalApplicationName))
			{
				return OriginalApplicationName;
			}
			return ApplicationName;
		}
		
		public string GetApplicationDeinstallerExePath()
		{
			string ApplicationDeinstallerExe = "";
			try
			{
				string ApplicationInstallDir = GetApplicationInstallDirectory();
				// The default path is the install folder plus the executable name derived from the
				// original name; it is used when the info file names no deinstaller.
				ApplicationDeinstallerExe = ApplicationInstallDir + Globals.GetApplicationExeName(GetOriginalApplicationName());
				string ApplicationInfoFile = ApplicationInstallDir + DixApplicationInfo.ApplicationInfoFileName;
				if (File.Exists(ApplicationInfoFile))
				{
					DixApplicationInfo appInformation;
					appInformation = DixApplicationInfo.Serializer.FromXmlFile(ApplicationInfoFile);
					if (!string.IsNullOrEmpty(appInformation.ApplicationDeinstallerExeFileName))
					{
						ApplicationDeinstallerExe = ApplicationInstallDir + Globals.AddExeExtension(appInformation.ApplicationDeinstallerExeFileName);
					}
					Trace.WriteLine("Read ApplicationDeinstallerExe=" + ApplicationDeinstallerExe + " from ApplicationInfo=" + ApplicationInfoFile);
				}
				else
				{
					Trace.WriteLine("Could not find ApplicationInfoFileName " + ApplicationInfoFile);
				}
				
				// A missing executable yields an empty string rather than the path;
				// CallApplicationDeinstallerExe treats length zero as no deinstaller.
				if (!File.Exists(ApplicationDeinstallerExe))
				{
					Trace.WriteLine("Could not find ApplicationDeinstallerExe " + ApplicationDeinstallerExe);
					return "";
				}
			}
			catch (Exception e)
			{
				DixTrace.WriteException(e, "DixDeinstaller");
				ApplicationDeinstallerExe = "";
			}
			
			return ApplicationDeinstallerExe;
		}


		object IDataCollectionItemAdapter.GetValue(DataGridColumnInfo ci)
		{
			switch (ci.Key)
			{
			case SelectedKey: return Selected;
			case DisplayNameKey: return ApplicationDisplayName;
			case InstalledVersionKey: return DisplayInstalledVersion;
			case InstalledDataVersionKey: return DisplayInstalledDataVersion;
			case DataDisplayNameKey: return ApplicationDataDisplayName;
			}
			return null;
		}

		void IDataCollectionItemAdapter.SetValue(DataGridColumnInfo ci, object value)
		{
			if (ci.Key != SelectedKey)
			{
				return;
			}
			// The cast expects the grid to pass a bool for the checkbox column; any other type
			// throws InvalidCastException.
			Selected = (bool)value;
		}
	}
}

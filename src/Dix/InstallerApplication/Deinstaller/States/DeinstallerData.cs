/*
 * Holds the deinstaller's shared state: the list of installed applications shown in the selection
 * grid, the mode, the visibility and interactivity flags, and the status code that the state
 * machine checks. InitializeData rebuilds the list from the registry, filters it by mode, sorts
 * the core application first and then applies command-line selections, which may turn off user
 * interaction or record an error status. Grid edits come back through the edit-event interface,
 * where ValueChanged keeps the core application and the applications that require it selected
 * together. CollectInfos must run after MainForm is set in order to capture the window handle
 * string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using TordeRio.Dix.Interfaces;
using TordeRio.Dix.Interfaces.Application;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.DataGrid;
using TordeRio.Dix.Tools.Installer.Registry;
using TordeRio.Dix.InstallerApplication;
using TordeRio.Dix.InstallerApplication.Component.Text;
using TordeRio.Dix.InstallerApplication.Registry;
using TordeRio.Dix.InstallerApplication.Installer;
using TordeRio.Dix.InstallerApplication.Tools;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Deinstaller;


namespace TordeRio.Dix.InstallerApplication.Deinstaller.States
{
	class DeinstallerData : List<ApplicationDeinstallInfo>, IDataCollectionEditEvents<ApplicationDeinstallInfo>
	{
		public string DixDeinstallerWindowHandleString;
		public bool DeinstallerVisible = true;
		
		public bool AutostartDixManager = false;
		/// <summary>
		/// Set from the mode whenever the -application option is given, even when its value is
		/// missing.
		/// </summary>
		public SelectedInstallationChange SelectedInstallationChange;
		
		public Form MainForm;

		private Dictionary<string, ApplicationDeinstallInfo> AppInfos;
		public IDataCollectionAdapter CollectionAdapter;
		private bool userInteractive;
		/// <summary>
		/// Starts at Ok; ReportError overwrites it, and SMDixDeinstaller.Enter aborts on any other
		/// value. The same int cast is used on both sides so the values compare equal.
		/// </summary>
		public int InstallationStatus = (int)(uint)TelveRixApplicationErrorCodes.Ok;
		public DeinstallerMode Mode;

		public bool UserInteractive
		{
			get { return userInteractive; }
		}

		internal void SetUserInteractive(bool userInteractive)
		{
			this.userInteractive = userInteractive;
		}

		public DeinstallerData(DeinstallerMode mode)
			: base()
		{
			InitializeData(mode);
		}

		/// <summary>
		/// Comparison for display order: the core application first, then the rest by display name.
		/// Deinstall in DixDeinstaller puts the core application at the other end when it removes
		/// them.
		/// </summary>
		int SortAppInfos(ApplicationDeinstallInfo a1, ApplicationDeinstallInfo a2)
		{
			// sort core application first
			if (a1.ApplicationName == a2.ApplicationName)
			{
				return 0;
			}
			if (a1.IsCoreApplication())
			{
				return -1;
			}
			if (a2.IsCoreApplication())
			{
				return 1;
			}
			return a1.ApplicationDisplayName.CompareTo(a2.ApplicationDisplayName);
		}
		
		void SelectLanguage()
		{
			EmbeddedResourceTextStore.SelectLanguageFromCurrentCulture();
			Trace.WriteLine("Language selected from current culture: " + EmbeddedResourceTextStore.CurrentLanguageMnemonic, "StateSelectLanguage");
		}
		
		public void InitializeData(DeinstallerMode mode)
		{
			// Clearing first lets a later call rebuild the list instead of appending to it.
			this.Clear();
			this.Mode = mode;
			// Starts from the global interactivity setting; ApplyCommandlineParameters may switch
			// it off.
			userInteractive = Globals.UserInteractive;
			
			SelectLanguage();
			AutostartDixManager = AutostartInstaller.IsAutostartKeySet("SELRIRENDiXManager");

			CollectionAdapter = new DataListAdapter<ApplicationDeinstallInfo>(this);
			// The columns depend on the mode, so a call with a different mode also changes the
			// grid columns.
			CollectionAdapter.ColumnInfos = ApplicationDeinstallInfo.GetColumnInfo(mode);
			
			AppInfos = new Dictionary<string,ApplicationDeinstallInfo>();
			foreach (string appName in ApplicationsRegistry.GetApplicationsFromRegistry())
			{
				// ignore 'hidden' packages
				ApplicationInstallationRegistry appInstReg = new ApplicationInstallationRegistry(appName);
				ApplicationDataInstallationRegistry dataInstReg = new ApplicationDataInstallationRegistry(appName);
				bool isVisibleAndInstalled = true;
				// DeinstallData mode lists applications whose data is installed, and any other
				// mode lists installed applications. Example: an application with data but no
				// installed program appears only in DeinstallData mode.
				if (mode == DeinstallerMode.DeinstallData)
				{
					if (!dataInstReg.IsApplicationDataInstalled())
					{
						isVisibleAndInstalled = false;
					}
				}
				else
				{
					if (!appInstReg.IsApplicationInstalled())
					{
						isVisibleAndInstalled = false;
					}
				}
				// The name is matched ignoring case, so every casing of it is left out.
				if (string.Equals(appName, "XDS", StringComparison.OrdinalIgnoreCase))
				{
					isVisibleAndInstalled = false;
				}
				if (isVisibleAndInstalled)
				{
					Version v = appInstReg.InstalledVersion;
					string displayName = ApplicationDisplayNames.GetApplicationDisplayName(appName, appInstReg);
					ApplicationDeinstallInfo airec = new ApplicationDeinstallInfo();
					airec.RequiredCoreVersion = appInstReg.RequiredCoreVersion;
					airec.ApplicationDirectoryContainsVersionNumber = appInstReg.ApplicationDirectoryContainsVersionNumber;
					airec.InstallationFolder = appInstReg.InstallationFolder;
					airec.OriginalApplicationName = appInstReg.OriginalApplicationName;
					airec.ApplicationDisplayName = displayName;
					airec.InstalledVersion = v;
					airec.InstalledDataVersion = dataInstReg.InstalledDataVersion;
					airec.InstalledDataContent = dataInstReg.InstalledDataContent;
					airec.ApplicationName = appName;
					AppInfos.Add(appName, airec);
					// read the dix application display name from ApplicationInfo subdirectory (updates given ApplicationDisplayName value)
					airec.ReadApplicationDisplayNameFromApplicationInfoXml();
					this.Add(airec);
				}
				// Both registry objects are closed for every name, whether it was listed or not.
				appInstReg.Close();
				dataInstReg.Close();
			}
			// Sorting happens before the command-line selection, which only sets Selected flags
			// and does not reorder the list.
			this.Sort(SortAppInfos);
			ApplyCommandlineParameters(mode);
		}

		public bool IsCoreApplicationInstalled()
		{
			// Asks the registry directly rather than the list, so the answer does not depend on
			// the mode's filtering.
			InstalledApplicationInfo coreAppInfo = new InstalledApplicationInfo(DixApplicationNames.CoreApplication);
			return coreAppInfo.Installed;
		}

		// ------------------- application handling ------------------------------------------
		void DeselectCoreApplication()
		{
			// Clears the first core entry found and refreshes the grid; when there is no core
			// entry, no refresh happens.
			foreach (ApplicationDeinstallInfo ainfo in this)
			{
				if (ainfo.IsCoreApplication())
				{
					ainfo.Selected = false;
					CollectionAdapter.UpdateDisplay();
					break;
				}
			}
		}

		private bool IsCoreSelected()
		{
			foreach (ApplicationDeinstallInfo ainfo in this)
			{
				if (ainfo.Selected && ainfo.IsCoreApplication())
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns false as soon as an unselected non-core application declares a required core
		/// version; an empty list gives true.
		/// </summary>
		bool AreAllApplicationsRequireingCoreSelectedForDeinstall()
		{
			foreach (ApplicationDeinstallInfo ainfo in this)
			{
				if (!ainfo.Selected)
				{
					if (!ainfo.IsCoreApplication())
					{
						// not selected, not core, required core version is set
						if (ainfo.RequiredCoreVersion > VersionTool.EmptyVersion)
						{
							return false;
						}
					}
				}
			}
			return true;
		}
		
		void SelectCoreApplication()
		{
			foreach (ApplicationDeinstallInfo appinfo in this)
			{
				if (appinfo.IsCoreApplication())
				{
					appinfo.Selected = true;
					break;
				}
			}
		}

		/// <summary>
		/// Selects every non-core application that declares a required core version, refreshing the
		/// grid after each one.
		/// </summary>
		public void SelectAllApplicationsRequireingCore()
		{
			foreach (ApplicationDeinstallInfo appinfo in this)
			{
				if (!appinfo.IsCoreApplication())
				{
					if (appinfo.RequiredCoreVersion > VersionTool.EmptyVersion)
					{
						appinfo.Selected = true;
						CollectionAdapter.UpdateDisplay();
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the list size, so zero means nothing was listed; the grid is not refreshed here.
		/// </summary>
		public int SelectAllApplications()
		{
			int count = 0;
			foreach (ApplicationDeinstallInfo appinfo in this)
			{
				appinfo.Selected = true;
				count ++;
			}
			return count;
		}
		
		/// <summary>
		/// The count can go above one only if the list holds names that differ in case alone.
		/// </summary>
		public int SelectApplication(string application)
		{
			int count = 0;
			foreach (ApplicationDeinstallInfo appinfo in this)
			{
				if (string.Equals(appinfo.ApplicationName, application, StringComparison.OrdinalIgnoreCase)) // registry key names ignore case (Mono lists them in lower case)
				{
					appinfo.Selected = true;
					count ++;
				}
			}
			return count;
		}
		
		public bool IsAnyApplicationSelected()
		{
			foreach (ApplicationDeinstallInfo appinfo in this)
			{
				if (appinfo.Selected)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// A special installer that handles the parameters itself ends processing here. Otherwise,
		/// without -application nothing is preselected and the choice is left to the grid.
		/// </summary>
		private void ApplyCommandlineParameters(DeinstallerMode mode)
		{
			if (Globals.SpecialInstaller.ApplyDeinstallCommandlineParameters(mode, this))
			{
				return;
			}
			
			if (!Globals.CommandLine.applicationOption.OptionAvailable)
			{
				return;
			}
			
			SelectedInstallationChange = mode == DeinstallerMode.DeinstallData ? Dix.InstallerApplication.Deinstaller.States.SelectedInstallationChange.DeinstallData : Dix.InstallerApplication.Deinstaller.States.SelectedInstallationChange.DeinstallApplications;
			if (!Globals.CommandLine.applicationOption.ParameterAvailable)
			{
				Trace.WriteLine("-application option is missing a value! Use: application=applicationname", "DixDeinstaller");
				// The error status makes SMDixDeinstaller.Enter abort; interactivity is left
				// unchanged on this path.
				ReportError(TelveRixApplicationErrorCodes.InstallerOptionValueMissing);
				return;
			}
			
			// From here on the run is unattended, even if no application matches below. A name
			// that matches nothing is only a warning, and the status stays Ok.
			userInteractive = false; // no user interactive states
			// "all" and a single application name are matched without regard to case.
			if (Globals.CommandLine.applicationOption.Parameter.ToLower() == "all")
			{
				int appCount = SelectAllApplications();
				if (appCount == 0)
				{
					Trace.WriteLine("WARNING: Cannot deinstall all applications. There is no application installed!", "DixDeinstaller");
					return;
				}
			}
			else
			{
				int appCount = SelectApplication(Globals.CommandLine.applicationOption.Parameter);
				if (appCount == 0)
				{
					Trace.WriteLine(string.Format("WARNING: Cannot deinstall application '{0}'. This application is not installed",
					                              Globals.CommandLine.applicationOption.Parameter), "DixDeinstaller");
					return;
				}
			}
		}

		public void ReportError(TelveRixApplicationErrorCodes error)
		{
			Trace.WriteLine("ERROR: " + error.ToString(), "TelveRixApplication");
			// Only the last reported error is kept.
			this.InstallationStatus = (int)(uint)error;
		}

		public void CollectInfos()
		{
			// MainForm must be assigned first. Reading Handle creates the window handle if it does
			// not exist yet.
			WindowWrapper mainFormWrapper = new WindowWrapper(MainForm.Handle);
			DixDeinstallerWindowHandleString = mainFormWrapper.ToString();
		}
		
		// ------------------- grid support --------------------------------------------------------
		bool IDataCollectionEditEvents<ApplicationDeinstallInfo>.CanEditValue(ApplicationDeinstallInfo app, DataGridColumnInfo col)
		{
			// Every cell reports as editable, but ApplicationDeinstallInfo.SetValue ignores every
			// key except Selected.
			return true;
		}

		bool IDataCollectionEditEvents<ApplicationDeinstallInfo>.IsValueEditable(ApplicationDeinstallInfo app, DataGridColumnInfo col)
		{
			return true;
		}

		/// <summary>
		/// Keeps dependencies consistent: selecting the core application selects every application
		/// with a required core version, and deselecting such an application deselects the core.
		/// Example: with Core and App (which requires core) listed, ticking Core ticks App, and
		/// unticking App unticks Core. Deselecting Core or selecting a dependent application
		/// changes nothing else.
		/// </summary>
		bool IDataCollectionEditEvents<ApplicationDeinstallInfo>.ValueChanged(ApplicationDeinstallInfo app, DataGridColumnInfo col)
		{
			if (app.Selected)
			{
				if (app.IsCoreApplication())
				{
					SelectAllApplicationsRequireingCore();
				}
			}
			else
			{
				if (app.RequiredCoreVersion > VersionTool.EmptyVersion)
				{
					DeselectCoreApplication();
				}
			}
			return false;
		}
	}
}

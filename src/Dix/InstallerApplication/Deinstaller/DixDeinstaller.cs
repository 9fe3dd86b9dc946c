/*
 * Removes the applications that the user or the command line marked in a DeinstallerData list.
 * Deinstall sorts a copy of the list so that the core application comes last. For each selected
 * entry, MSI installs are handed to msiexec; otherwise the application's own deinstaller
 * executable is launched with a temporary info XML and waited for, and then the application's
 * folder and registry entries are removed. Removing the core application also clears the autostart
 * entry and shared registry state, and deletes the shared AllApplications folder when no other
 * application remains installed. Errors in one application are traced and do not stop the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using TordeRio.Dix.Interfaces;
using TordeRio.TelveRix;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.Application;
using TordeRio.Dix.Interfaces.License;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.Installer.Registry;
using TordeRio.Dix.Tools.DataGrid;
using TordeRio.Dix.Application;
using TordeRio.TelveRix.Info;
using TordeRio.Dix.Data;
using TordeRio.Dix.InstallerApplication;
using TordeRio.Dix.InstallerApplication.Installer;
using TordeRio.Dix.InstallerApplication.Tools;
using TordeRio.Dix.InstallerApplication.Registry;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Component.Text;
using TordeRio.Dix.InstallerApplication.Deinstaller.States;


namespace TordeRio.Dix.InstallerApplication.Deinstaller
{
	class DixDeinstaller
	{
		public string CurrentApplicationDisplayName = "";
		
		public string    DixDeinstallerWindowHandleString = "";
		
		bool DebugApplicationDeinstaller = false;
		
		/// <summary>
		/// Returns a fixed temp subfolder for the child deinstaller's info file, and creates it on
		/// every call so that it exists before the XML is written.
		/// </summary>
		internal static string GetInstallationTempDirectory()
		{
			string s = DixTools.AppendDirectorySeparator(Path.GetTempPath()) + "TelveRixApplication" + '\\';
			DixDirectory.Create(s);
			return s;
			
		}

		/// <summary>
		/// Fills a DixApplicationInstallerInfo for an application deinstall, writes it to XML and
		/// runs the application's deinstaller with -deinstall and the file path, blocking until it
		/// exits. When no deinstaller executable is found it returns without launching anything;
		/// the exit code is only traced.
		/// </summary>
		private void CallApplicationDeinstallerExe(ApplicationDeinstallInfo app, DeinstallerData data)
		{
			string ApplicationDeinstallerExe = app.GetApplicationDeinstallerExePath();
			if (ApplicationDeinstallerExe.Length == 0)
			{
				Trace.WriteLine("Could not find ApplicationDeinstallerExe for application=" + app.ApplicationName + " org=" + app.OriginalApplicationName);
				return;
			}
			int exitCode = 0;
			string TempInstallDir = GetInstallationTempDirectory();
			DixApplicationInstallerInfo applInstInfo = new DixApplicationInstallerInfo();
			applInstInfo.Text.SoftKeyEsc = DIX.Text.Forms.ButtonCancel;
			applInstInfo.Text.SoftKeyPrev = DIX.Text.Forms.ButtonPrevious;
			applInstInfo.Text.SoftKeyNext = DIX.Text.Forms.ButtonNext;
			applInstInfo.Text.InstallerCaption    = DIX.Text.Forms.Caption;
			applInstInfo.Text.InstallerTopic = DIX.Text.Forms.DeinstallingApplication;

			applInstInfo.InstallerName = Globals.SpecialInstaller.Name;
			applInstInfo.ApplicationName = app.ApplicationName;
			applInstInfo.OriginalApplicationName = app.OriginalApplicationName;
			applInstInfo.ApplicationVersion = app.InstalledVersion.ToString(4);
			// Both version fields carry the installed version, since nothing new is being
			// installed.
			applInstInfo.InstalledApplicationVersion = app.InstalledVersion.ToString(4);
			applInstInfo.InstallationSourceDirectory = "";
			// The destination is the folder that holds the deinstaller executable.
			applInstInfo.InstallationDestinationDirectory = DixTools.AppendDirectorySeparator(Path.GetDirectoryName(ApplicationDeinstallerExe));
			applInstInfo.ApplicationDisplayName = app.ApplicationDisplayName;
			applInstInfo.TelveRixWindowHandle = DixDeinstallerWindowHandleString;

			applInstInfo.InstallDeviceDrivers = false;
			applInstInfo.InstallationType = DixInstallationType.Application;
			// Passes the deinstaller's own visibility on to the child, so a hidden run also keeps
			// the child's main form hidden.
			applInstInfo.MainFormVisible = data.DeinstallerVisible;

			// The file name is fixed, so each call replaces the previous application's info;
			// waiting for exit below means the child is done with the file before the next
			// application writes it.
			string AIInfoFile = TempInstallDir + "DixApplicationInstallerInfo.xml";
			
			if (File.Exists(AIInfoFile))
			{
				DixFile.Delete(AIInfoFile);
			}
			DixApplicationInstallerInfo.Serializer.ToXmlFile(applInstInfo, AIInfoFile);
			string arguments = "-deinstall \"" + AIInfoFile + '\"';			
			Trace.WriteLine("Deinstalling ApplicationName=" + applInstInfo.ApplicationName
				+ " OriginalApplicationName=" + applInstInfo.OriginalApplicationName
				+ ", exe=" + ApplicationDeinstallerExe);
		
			// The debug branch runs the deinstaller under a debugger host using /debugexe; the
			// other branch starts the deinstaller directly. Both wait for exit and only trace the
			// exit code.
			if (DebugApplicationDeinstaller)
			{
				string exe = @"C:\Programme\Microsoft Visual Studio 9.0\Common7\IDE\" + "devenv.exe";
				arguments = "/debugexe " + ApplicationDeinstallerExe + ' ' + arguments;

				Trace.WriteLine(exe + ' ' + arguments, "ApplicationInstaller");
				Process process = new Process();
				process.EnableRaisingEvents = false; // de-activate event sink
				process.StartInfo.FileName = exe;
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.Arguments = arguments;
				process.StartInfo.RedirectStandardOutput = false;
				process.StartInfo.WorkingDirectory = Path.GetDirectoryName(ApplicationDeinstallerExe);
				process.Start();
				process.WaitForExit();

				exitCode = process.ExitCode;
				Trace.WriteLine(string.Format("Application Deinstaller '{0}' finished, Status: {1}", ApplicationDeinstallerExe, exitCode), "TelveRix");
			}
			else
			{
				string exe = ApplicationDeinstallerExe;

				Trace.WriteLine(exe + ' ' + arguments, "ApplicationInstaller");
				Process process = new Process();
				process.EnableRaisingEvents = false; // de-activate event sink
				process.StartInfo.FileName = exe;
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.Arguments = arguments;
				process.StartInfo.RedirectStandardOutput = false;
				process.StartInfo.WorkingDirectory = Path.GetDirectoryName(ApplicationDeinstallerExe);
				process.Start();
				process.WaitForExit();

				exitCode = process.ExitCode;
				Trace.WriteLine(string.Format("Application Deinstaller '{0}' finished, Status: {1}", ApplicationDeinstallerExe, exitCode), "TelveRix");
			}
		}


		private void CheckAutostartDeinstall()
		{
			// This is the same key name that DeinstallerData checks when it sets
			// AutostartDixManager.
			AutostartInstaller.RemoveAutostartKey("SELRIRENDiXManager");
		}

		/// <summary>
		/// Clears the stored install directory and marks each listed system-prepare step as not
		/// done.
		/// </summary>
		private void DeinstallCleanupRegistry()
		{
			InstallerRegistry.RemoveInstallDirectory();
			InstallerRegistry.SetSystemPrepareStateDone(SystemPrepareStates.NoUninstallSQLServerExpress, false);
			InstallerRegistry.SetSystemPrepareStateDone(SystemPrepareStates.DeinstalSQLServerMSDE2000, false);
			InstallerRegistry.SetSystemPrepareStateDone(SystemPrepareStates.InstallFonts, false);
			InstallerRegistry.SetSystemPrepareStateDone(SystemPrepareStates.UninstallLegacyDix, false);
		}

		private void DeinstallCleanupProgramFilesDirectory()
		{
			// The shared folder is kept while the registry still lists any installed application.
			bool isAnyInstalled = ApplicationInstallationRegistryManager.IsAnyApplicationInstalled();
			if (isAnyInstalled)
			{
				return;
			}
			string s = Globals.Directories.GetInstallDirectory() + "AllApplications" + '\\';
			DixDirectory.Delete(s);
		}

		/// <summary>
		/// Deletes the application's install folder, notifies the custom installer context and
		/// removes the registry entries, in that order. The folder path is computed while the
		/// registry entries still exist. The core application then also gets the global cleanup.
		/// </summary>
		private void DeinstallApplication(ApplicationDeinstallInfo app)
		{
			Trace.WriteLine("Deinstall application : " + app.ApplicationName, "DixDeinstaller");
			ApplicationInstallationRegistry appReg = new ApplicationInstallationRegistry(app.ApplicationName);
			
			string appInstallDir = app.GetApplicationInstallDirectory();
			Trace.WriteLine("Deleting application directory: " + appInstallDir, "DixDeinstaller");
			DixDirectory.Delete(appInstallDir);
			
			Trace.WriteLine("Removing Installer Registry entries of application: " + app.ApplicationName, "DixDeinstaller");
			Special.CustomInstaller.CustomInstallerContext.Current.ApplicationDeinstalled(app.ApplicationName);
			appReg.DeinstallApplication();
			
			// Placed after the registry removal, so the installed-check in
			// DeinstallCleanupProgramFilesDirectory sees the registry as it is once this
			// application's entries are gone.
			if (app.IsCoreApplication())
			{
				CheckAutostartDeinstall();
				DeinstallCleanupProgramFilesDirectory();
				DeinstallCleanupRegistry();
			}
		}

		/// <summary>
		/// Comparison used by Deinstall that puts the core application last and sorts the rest by
		/// name. Example: Core, Beta, Alpha sorts to Alpha, Beta, Core. Equal names return 0 before
		/// the core checks, so comparing an entry with itself stays consistent.
		/// </summary>
		int SortApplicationsFirst(ApplicationDeinstallInfo a1, ApplicationDeinstallInfo a2)
		{
			// Core Application is deinstalled last
			if (a1.ApplicationName == a2.ApplicationName)
			{
				return 0;
			}
			if (a1.IsCoreApplication())
			{
				return 1;
			}
			if (a2.IsCoreApplication())
			{
				return -1;
			}
			return a1.ApplicationName.CompareTo(a2.ApplicationName);
		}
			
		/// <summary>
		/// Uninstalls through msiexec /x with basic UI (/qb) and waits for it. A product code that
		/// does not parse as a GUID is traced, and msiexec is not started.
		/// </summary>
		public void DeinstallMsiApplication(ApplicationInstallationRegistry appreg)
		{
			Guid productCode;
			if (!Guid.TryParse(Convert.ToString(appreg.ProductCode), out productCode))
			{
				Trace.WriteLine("Invalid product code, msiexec not started: " + appreg.ProductCode, "DixDeinstaller");
				return;
			}
			string args = "/x {" + appreg.ProductCode + "} /qb";
			Process process = Process.Start("msiexec", args);
			Trace.WriteLine("Deinstalling application with msiexec " + args, "DixDeinstaller");
			process.WaitForExit();
			Trace.WriteLine("Deinstalling application with msiexec finished", "DixDeinstaller");
		}
		
		public void Deinstall(DeinstallerData data)
		{
			List<ApplicationDeinstallInfo> apps = new List<ApplicationDeinstallInfo>();
			// Sorts a copy, so the data list, which also backs the grid with the core application
			// first, keeps its order.
			apps.AddRange(data);
			apps.Sort(SortApplicationsFirst);
			
			foreach (ApplicationDeinstallInfo app in apps)
			{
				if (app.Selected)
				{
					string appName = app.ApplicationName;
					// Holds the display name of the application currently being processed.
					CurrentApplicationDisplayName = app.ApplicationDisplayName;
					ApplicationInstallationRegistry appReg = new ApplicationInstallationRegistry(app.ApplicationName);
					// For MSI installs only msiexec runs; the deinstaller executable, the folder
					// deletion and the registry cleanup below are skipped.
					if (appReg.MsiInstallation)
					{
						DeinstallMsiApplication(appReg);
						continue;
					}
					Trace.WriteLine("Deinstalling: " + appName);
					try
					{
						CallApplicationDeinstallerExe(app, data);
					}
					catch (Exception e)
					{
						DixTrace.WriteException(e, "DixDeinstaller");
					}
					Thread.Sleep(1000);
					try
					{
						DeinstallApplication(app);
					}
					catch (Exception e)
					{
						DixTrace.WriteException(e, "DixDeinstaller");
					}
					Thread.Sleep(1000);
				}
			}
		}
	}
	
}

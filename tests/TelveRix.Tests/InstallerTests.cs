/*
 * Tests the install wizard and its rules against installation sources built in a temp root. The
 * constructor points InstallDirectory at root's Programs folder and clears
 * Globals.TelveRixInfoFile; Dispose removes the CoreApplication record and the test application's
 * key, restores InstallDirectory and deletes root. AddApplication builds an Applications\<name>\
 * folder and adds its entry to a TelveRixInfo, which WriteSource saves as the .dixinst file the
 * installer starts from. RunInstaller runs Program.RunInstaller in this process with the
 * UserInteractive flag set, and always clears the flag afterwards. One test runs TelveRix.exe
 * under mono in a separate process; the rule tests call ExtendedApplicationInstallationInfo,
 * ApplicationsData and DixConfigurationsData directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using TordeRio.Dix.Application;
using TordeRio.Dix.InstallerApplication;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Forms;
using TordeRio.Dix.InstallerApplicationCommon;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.DataGrid;
using TordeRio.Dix.Tools.Installer.Registry;
using Xunit;

namespace TelveRix.Tests
{
    /// <summary>
    /// The install wizard on hand-made installation sources in a temp folder; the install directory
    /// (HKLM SOFTWARE\TordeRio\Dix InstallDirectory) points into it while a test runs.
    /// </summary>
    public class InstallerTests : IDisposable
    {
        const string DixKey = @"SOFTWARE\TordeRio\Dix";
        /// <summary>
        /// Ends with the separator, so names are appended by plain concatenation.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "InstallerTests" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        /// <summary>
        /// Mixed case on purpose: the data test checks that folders keep the application's own case
        /// even though Mono lower-cases key names.
        /// </summary>
        readonly string app = "InstallerTestApp" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly object previousInstallDirectory;

        string InstallDir
        {
            get { return root + "Programs" + Path.DirectorySeparatorChar; }
        }

        public InstallerTests()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(DixKey))
            {
                previousInstallDirectory = key.GetValue("InstallDirectory");
                key.SetValue("InstallDirectory", InstallDir);
            }
            // Cleared in both the constructor and Dispose, so a path left in Globals by one run
            // does not steer the next.
            Globals.TelveRixInfoFile = "";
        }

        public void Dispose()
        {
            // Several tests install CoreApplication, and this unregisters it before the test's own
            // key is deleted.
            new ApplicationInstallationRegistry("CoreApplication").DeinstallApplication();
            Registry.LocalMachine.DeleteSubKeyTree(DixKey + @"\" + app, false);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(DixKey))
            {
                if (previousInstallDirectory == null)
                {
                    key.DeleteValue("InstallDirectory", false);
                }
                else
                {
                    key.SetValue("InstallDirectory", previousInstallDirectory);
                }
            }
            Globals.TelveRixInfoFile = "";
            if (Directory.Exists(root))
            {
                // Removes sources, install folder and the copied installer alike.
                Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// Applications\&lt;name&gt;\ with a DixApplicationInfo.xml naming the stand-in installer, the
        /// installer itself and one file; the TelveRixInfo entry is added to info.
        /// </summary>
        void AddApplication(TelveRixInfo info, string name, string version, bool selected, string requiredCoreVersion = "2.0.0.0")
        {
            // Source folder for one application: root\Applications\<name>\.
            string dir = root + "Applications" + Path.DirectorySeparatorChar + name + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            DixApplicationInfo appInfo = new DixApplicationInfo();
            appInfo.ApplicationName = name;
            appInfo.ApplicationVersion = version;
            appInfo.ApplicationDisplayName = name + " display";
            // The same exe serves as installer and uninstaller, so a test can also deinstall what
            // it installed.
            appInfo.ApplicationInstallerExeFileName = "ApplicationInstaller.exe";
            appInfo.ApplicationDeinstallerExeFileName = "ApplicationInstaller.exe";
            appInfo.RequiredCoreVersion = requiredCoreVersion;
            DixApplicationInfo.Serializer.ToXmlFile(appInfo, dir + DixApplicationInfo.ApplicationInfoFileName);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ApplicationInstaller.exe"), dir + "ApplicationInstaller.exe");
            File.WriteAllText(dir + name + ".txt", name);
            // Only this entry decides whether the installer preselects the application.
            info.Applications.Add(new TelveRixInfoApplication { ApplicationName = name, Version = version, Selected = selected });
        }

        string WriteSource(TelveRixInfo info, string folder = "")
        {
            // folder is relative to root, e.g. "Installer\" gives root\Installer\ plus the info
            // file name; an empty folder writes it into root.
            string file = root + folder + TelveRixInfo.TelveRixInfoFileName;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            TelveRixInfo.Serializer.ToXmlFile(info, file);
            return file;
        }

        TelveRixInfo CoreAndApp(bool appSelected = true)
        {
            TelveRixInfo info = new TelveRixInfo();
            AddApplication(info, "CoreApplication", "2.1.0.5", true);
            AddApplication(info, app, "1.2.3.4", appSelected);
            return info;
        }

        int RunInstaller(string source, bool userInteractive)
        {
            Globals.UserInteractive = userInteractive;
            try
            {
                return Program.RunInstaller(source);
            }
            finally
            {
                // Cleared in finally, so a failing or throwing run does not leave the interactive
                // flag set for the next test.
                Globals.UserInteractive = false;
            }
        }

        // ------------------------------------------------------------------ jobs

        [Fact]
        public void SilentInstallCopiesApplicationsAndWritesTheirInstallationRecords()
        {
            // As a user starts it: TelveRix.exe in Installer\, its TelveRixInfo.dixinst one folder up.
            string exeDir = root + "Installer" + Path.DirectorySeparatorChar;
            // Copies the exe with its config, microkernel configuration and zip library, so
            // TelveRix.exe can run from this folder on its own.
            Directory.CreateDirectory(exeDir);
            foreach (string file in new[] { "TelveRix.exe", "TelveRix.exe.config", "DixMicrokernelConfiguration.xml", "ICSharpCode.SharpZipLib.dll" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), exeDir + file);
            }
            TelveRixInfo info = CoreAndApp();
            info.UserInteractions.SelectApplications = true;
            info.UserInteractions.InstallationDone = true;
            WriteSource(info);

            // the hidden window alone: no page waits for input
            Assert.Equal(0, RunTelveRix(exeDir, "-installervisible=false"));

            Assert.True(File.Exists(InstallDir + "CoreApplication.2.1.0.0" + Path.DirectorySeparatorChar + "CoreApplication.txt"));
            Assert.True(File.Exists(InstallDir + app + ".1.2.3.0" + Path.DirectorySeparatorChar + app + ".txt"));
            ApplicationInstallationRegistry appReg = new ApplicationInstallationRegistry(app);
            Assert.True(appReg.IsApplicationInstalled());
            Assert.Equal(new Version(1, 2, 3, 4), appReg.InstalledVersion);
            Assert.Equal(new Version(2, 0, 0, 0), appReg.RequiredCoreVersion);
            Assert.Equal(InstallationMethodValue.Standard, appReg.InstallationMethod);
            Assert.Equal(app + " display", appReg.ApplicationDisplayName);
            appReg.Close();
            Assert.Equal(new Version(2, 1, 0, 5), new ApplicationInstallationRegistry("CoreApplication").InstalledVersion);

            // the deinstall wizard finds the record and removes the application with its own uninstaller
            Assert.Equal(0, RunTelveRix(exeDir, "-deinstall -application=" + app + " -userinteractive=false"));
            Assert.False(Directory.Exists(InstallDir + app + ".1.2.3.0"));
            Assert.False(new ApplicationInstallationRegistry(app).IsApplicationInstalled());
        }

        static int RunTelveRix(string exeDir, string arguments)
        {
            // The exe path is quoted and no shell is used, so the process runs mono directly with
            // these arguments.
            Process process = Process.Start(new ProcessStartInfo("mono", "\"" + exeDir + "TelveRix.exe\" " + arguments) { UseShellExecute = false });
            // Fails the test when the program has not ended after 60 s.
            Assert.True(process.WaitForExit(60000));
            return process.ExitCode;
        }

        [Fact]
        public void UnreadableSourceEndsWithItsErrorCode()
        {
            Directory.CreateDirectory(root);
            // Truncated XML that cannot be read.
            File.WriteAllText(root + TelveRixInfo.TelveRixInfoFileName, "<TelveRixInfo><Applications>");

            Assert.Equal((int)(uint)TelveRixApplicationErrorCodes.ERR_EXCEPTION, RunInstaller(root + TelveRixInfo.TelveRixInfoFileName, false));
            // A path with no file behind it gets its own error code and not the general exception
            // code.
            Assert.Equal((int)(uint)TelveRixApplicationErrorCodes.MissingDixinstFile, RunInstaller(root + "Missing.dixinst", false));
        }

        [Fact]
        public void DataInstallerSourceInstallsItsData()
        {
            TelveRixInfo info = new TelveRixInfo();
            // SpecialInstallerName picks the data installer; CustomParameters are
            // semicolon-separated name=value pairs.
            info.UserInteractions.SpecialInstallerName = "ApplicationDataInstaller";
            info.UserInteractions.CustomParameters = "ApplicationName=" + app + ";DataVersion=3.1.4.1;Content=Maps";
            // The source lies in root\Installer\ and the data in root\Data\, a sibling of the
            // installer folder.
            string source = WriteSource(info, "Installer" + Path.DirectorySeparatorChar);
            Directory.CreateDirectory(root + "Data");
            File.WriteAllText(root + "Data" + Path.DirectorySeparatorChar + "map.dat", "data");

            Assert.Equal(0, RunInstaller(source, false));

            // The data lands in the application's data subfolder below the install directory.
            Assert.True(File.Exists(DixTools.AppendDirectorySeparator(InstallDir + DixDirectories.GetApplicationDataSubDirectory(app)) + "map.dat"));
            ApplicationDataInstallationRegistry dataReg = new ApplicationDataInstallationRegistry(app);
            Assert.Equal(new Version(3, 1, 4, 1), dataReg.InstalledDataVersion);
            Assert.Equal("Maps", dataReg.InstalledDataContent);
            dataReg.Close();

            // -deinstalldata lists it (under Mono by the lower-case key name) and removes the folder of the application's own case
            try
            {
                // Runs in this process; finally resets the parsed command line so its -application
                // option does not reach other tests.
                Assert.Equal(0, Program.Run(new[] { "-deinstalldata", "-application=" + app, "-userinteractive=false" }));
            }
            finally
            {
                Globals.CommandLine.Parse(new string[0]);
            }
            Assert.False(Directory.Exists(InstallDir + DixDirectories.GetApplicationDataSubDirectory(app)));
            Assert.False(new ApplicationDataInstallationRegistry(app).IsApplicationDataInstalled());
        }

        [Fact]
        public void MeasureDataInstallsAgainFromTheSamePackage()
        {
            char sep = Path.DirectorySeparatorChar;
            TelveRixInfo info = new TelveRixInfo();
            info.UserInteractions.SpecialInstallerName = "MyMeasureDataInstaller";
            // Only ApplicationName is given here; the folders to copy come from the info XML in
            // the data folder.
            info.UserInteractions.CustomParameters = "ApplicationName=" + app;
            string source = WriteSource(info, "Installer" + sep);
            string data = root + "Data" + sep;
            Directory.CreateDirectory(data + "Trees");
            File.WriteAllText(data + "Trees" + sep + "tree.xml", "tree");
            File.WriteAllText(data + "MyMeasureDataInstallationInfo.xml", "<MyMeasureDataInstallationInfo><Folder><SubFolder>Trees</SubFolder></Folder></MyMeasureDataInstallationInfo>");
            // two folders above the component's data folder
            string target = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Components", DixDirectories.GetApplicationDataSubDirectory(app));
            try
            {
                Assert.Equal(0, RunInstaller(source, false));
                // The second install from the same package must succeed as well.
                Assert.Equal(0, RunInstaller(source, false));

                Assert.Equal("tree", File.ReadAllText(target + "Trees" + sep + "tree.xml"));
                // The info file stays in the source and is not copied to the target.
                Assert.True(File.Exists(data + "MyMeasureDataInstallationInfo.xml"));
                Assert.False(File.Exists(target + "MyMeasureDataInstallationInfo.xml"));
            }
            finally
            {
                DixDirectory.Delete(target);
            }
        }

        /// <summary>
        /// Depth-first: returns the first child that is a T, or else the first T in that child's
        /// subtree; parent itself is not checked.
        /// </summary>
        static T FindControl<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T ?? FindControl<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        [Fact]
        public void ApplicationPageKeepsNextDisabledUntilSomethingIsSelected()
        {
            TelveRixInfo info = CoreAndApp(false);
            // With both entries unselected the page starts with nothing to install.
            info.Applications[0].Selected = false;
            info.UserInteractions.SelectApplications = true;
            string source = WriteSource(info);

            bool? nextWithNothing = null, nextWithApp = null;
            int ticks = 0;
            // Ticks every 100 ms on the UI thread while RunInstaller runs its message loop.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                FormSelectApplications page = Application.OpenForms.Count > 0 ? FindControl<FormSelectApplications>(Application.OpenForms[0]) : null;
                // After 300 ticks, about 30 s, the first open form is closed so a stuck test still
                // ends.
                if (++ticks > 300)
                {
                    timer.Stop();
                    Application.OpenForms[0].Close();
                }
                else if (page != null && nextWithNothing == null && ticks > 5)
                {
                    nextWithNothing = page.btnNext.Enabled;
                    page.Data.Applications.Find(a => a.ApplicationName == app).Selected = true;
                }
                else if (page != null && nextWithNothing != null && ticks > 10)
                {
                    timer.Stop();
                    nextWithApp = page.btnNext.Enabled;
                    page.btnCancel.PerformClick();
                }
            };
            timer.Start();

            Assert.Equal((int)(uint)TelveRixApplicationErrorCodes.ERR_USER_ABORTED, RunInstaller(source, true));
            Assert.False(nextWithNothing);
            Assert.True(nextWithApp);
            // The cancelled run created no install directory.
            Assert.False(Directory.Exists(InstallDir));
        }

        // ------------------------------------------------------------------ rules

        [Fact]
        public void VersionChecksAllowNewerVersionsAndServicePacksOnTheSameBuild()
        {
            TelveRixInfo info = TelveRixInfo.LoadFromXmlFile(WriteSource(CoreAndApp()));
            // Entry for the test application (index 1, after the core), whose source version is
            // 1.2.3.4.
            ExtendedApplicationInstallationInfo entry = new ExtendedApplicationInstallationInfo(info.Applications[1], info);
            Assert.True(entry.AppliationInfoValid);
            Assert.Equal(TelveRixApplicationErrorCodes.Ok, entry.CheckInstallation(false, false));

            entry.InstalledVersion = new Version(1, 2, 3, 4);
            // Flags seen from the assertions: the first one allows installing the same version
            // again, the second allows installing over a newer one.
            Assert.Equal(TelveRixApplicationErrorCodes.APPLICATION_VERSION_IS_ALREADY_INSTALLED, entry.CheckInstallation(false, false));
            Assert.Equal(TelveRixApplicationErrorCodes.Ok, entry.CheckInstallation(true, false));
            entry.InstalledVersion = new Version(1, 3, 0, 0);
            Assert.Equal(TelveRixApplicationErrorCodes.A_NEWER_APPLICATION_VERSION_IS_ALREADY_INSTALLED, entry.CheckInstallation(false, false));
            Assert.Equal(TelveRixApplicationErrorCodes.Ok, entry.CheckInstallation(false, true));

            entry.TelveRixInfoApplication.ServicePackLevel = "SP1";
            entry.InstalledVersion = new Version(0, 0, 0, 0);
            Assert.Equal(TelveRixApplicationErrorCodes.APPLICATION_MUST_BE_INSTALLED_BEOFRE_SERVICE_PACK_IS_INSTALLED, entry.CheckInstallation(false, false));
            entry.InstalledVersion = new Version(1, 2, 2, 0);
            Assert.Equal(TelveRixApplicationErrorCodes.SERVICE_PACK_CANNOT_BE_APPLIED_TO_CURRENTLY_INSTALLED_APPLICATION, entry.CheckInstallation(false, false));
            entry.InstalledVersion = new Version(1, 2, 3, 0);
            Assert.Equal(TelveRixApplicationErrorCodes.Ok, entry.CheckInstallation(false, false));
        }

        [Fact]
        public void CoreApplicationFollowsTheApplicationsThatNeedIt()
        {
            TelveRixInfo written = new TelveRixInfo();
            written.UserInteractions.CheckApplicationDependencies = true;
            // The core is unselected in the source, while the application requires core 2.1.0.0.
            AddApplication(written, "CoreApplication", "2.1.0.5", false);
            AddApplication(written, app, "1.2.3.4", true, "2.1.0.0");
            InstallerData data = new InstallerData(WriteSource(written));
            Assert.True(data.LoadInstallerInfo());
            ApplicationsData apps = data.Applications;

            // Applies the source's selection, and the core is ticked because the selected
            // application needs it.
            apps.UpdateApplicationSelectionFromTelveRixInfoApplication();
            ExtendedApplicationInstallationInfo core = apps.GetCoreApplication();
            Assert.True(core.Selected);
            // unchecking the core in the grid is taken back while the application needs it
            int row = apps.DisplayedInstallations.IndexOf(core);
            // Sets the cell and reports the change, as the grid does on an edit at this row and
            // column 0.
            apps.CollectionAdapter.SetCellValue(row, 0, false);
            apps.CollectionAdapter.ValueChanged(row, 0);
            Assert.True(core.Selected);

            core.Selected = false;
            // Core neither selected nor installed.
            Assert.Equal(TelveRixApplicationErrorCodes.CORE_APPLICATION_NOT_INSTALLED, apps.CheckApplicationDependencies());
            core.InstalledVersion = new Version(2, 0, 0, 0);
            Assert.Equal(TelveRixApplicationErrorCodes.A_NEWER_COREAPPLICATION_VERSION_MUST_BE_INSTALLED, apps.CheckApplicationDependencies());
            core.InstalledVersion = new Version(2, 1, 0, 0);
            Assert.Equal(TelveRixApplicationErrorCodes.Ok, apps.CheckApplicationDependencies());
        }

        [Fact]
        public void ForcedConfigurationIsTheOneNamedInTheRegistry()
        {
            TelveRixInfo info = new TelveRixInfo();
            info.DixConfigurations.Add(new TelveRixInfoDixConfiguration { Name = "Standard", ConfigurationId = "1", Selected = true });
            info.DixConfigurations.Add(new TelveRixInfoDixConfiguration { Name = "Soldarel", ConfigurationId = "2" });
            DixConfigurationsData configurations = new DixConfigurationsData();
            configurations.CollectData(info);
            string keyName = DixRegistry.GetComponentSettingsKeyName("TelveRixApplication", "Installation");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
            {
                // The value differs from the name "Soldarel" only in case, and still forces
                // configuration "2".
                key.SetValue("DixConfiguration", "SOLDAREL");
            }
            try
            {
                Assert.Equal("2", configurations.GetForcedDixConfiguration().ConfigurationId);
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
                {
                    key.DeleteValue("DixConfiguration");
                }
            }
            // Once the registry value is gone, no configuration is forced.
            Assert.Null(configurations.GetForcedDixConfiguration());

            configurations.SelectConfiguration("2");
            // Moves the Selected flag in info from "Standard" to the chosen configuration.
            configurations.ApplySelection(info);
            Assert.Equal("2", info.GetSelectedConfigurationId());
            Assert.False(info.DixConfigurations[0].Selected);
        }

        [Fact]
        public void ApplicationSourceFoldersResolveAgainstTheApplicationsSource()
        {
            TelveRixInfo info = new TelveRixInfo();
            info.InstallationSource = Path.Combine(root, "Setup", TelveRixInfo.TelveRixInfoFileName);
            TelveRixInfoApplication entry = new TelveRixInfoApplication { ApplicationName = "A" };
            string sep = Path.DirectorySeparatorChar.ToString();

            // Default: the Applications folder next to the source file, then the application name,
            // with a trailing separator.
            Assert.Equal(Path.Combine(root, "Setup", "Applications", "A") + sep, ExtendedApplicationInstallationInfo.GetApplicationSourceDirectory(entry, info));
            entry.Source = Path.Combine("..", "Shared", "A1");
            // A relative Source is resolved from the Applications folder: "..\Shared\A1" gives
            // Setup\Shared\A1.
            Assert.Equal(Path.Combine(root, "Setup", "Shared", "A1") + sep, ExtendedApplicationInstallationInfo.GetApplicationSourceDirectory(entry, info));
            entry.Source = Path.Combine(root, "Elsewhere");
            // An absolute Source is used as it stands, with the separator added.
            Assert.Equal(Path.Combine(root, "Elsewhere") + sep, ExtendedApplicationInstallationInfo.GetApplicationSourceDirectory(entry, info));
            entry.Source = "";
            info.Sources.Applications = "." + sep + "Apps";
            // Sources.Applications takes the place of the Applications folder, and the application
            // name is still appended.
            Assert.Equal(Path.Combine(root, "Setup", "Apps", "A") + sep, ExtendedApplicationInstallationInfo.GetApplicationSourceDirectory(entry, info));
        }
    }
}

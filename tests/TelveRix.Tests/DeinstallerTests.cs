/*
 * Runs the deinstaller both through the full WinForms wizard and through its data and deinstaller
 * classes directly. The constructor points the registry's InstallDirectory at a temp folder and
 * Dispose restores the old value, deletes the key of every name in names and removes the folder.
 * Install writes an installation record and creates the matching "<name>.<version>/" folder.
 * RunAsUser starts Program.Run with a WinForms timer that plays the user: it logs each new page
 * and its message and hands the page to the test's action, which clicks by control name. Tests
 * then check folders, registry keys and the exit code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using TordeRio.Dix.InstallerApplication;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Deinstaller;
using TordeRio.Dix.InstallerApplication.Deinstaller.Forms;
using TordeRio.Dix.InstallerApplication.Deinstaller.States;
using TordeRio.Dix.Tools.DataGrid;
using TordeRio.Dix.Tools.Installer.Registry;
using Xunit;

namespace TelveRix.Tests
{
    /// <summary>
    /// The deinstall wizard as Main starts it, on install records of its own under a temporary
    /// install directory. Names are lower case: Mono keeps registry key names in lower case.
    /// </summary>
    public class DeinstallerTests : IDisposable
    {
        /// <summary>
        /// Ends with a backslash, so application names are appended directly to form their key
        /// paths.
        /// </summary>
        private const string Root = @"SOFTWARE\TordeRio\Dix\";
        /// <summary>
        /// Lower-case letters and hex digits only, in line with Mono's lower-case key names; the
        /// random part keeps tests from meeting each other's records.
        /// </summary>
        private readonly string app = "deinsttest" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Ends with "/", since application folders are built by concatenation in Install.
        /// </summary>
        private readonly string installDir = Path.Combine(Path.GetTempPath(), "DeinstallerTests" + Guid.NewGuid().ToString("N")) + "/";
        /// <summary>
        /// Null when the value did not exist, which tells Dispose to delete it rather than restore
        /// it.
        /// </summary>
        private readonly object previousInstallDirectory;
        /// <summary>
        /// Every application that gets a registry record is added here, so Dispose can remove its
        /// whole key tree.
        /// </summary>
        private readonly List<string> names = new List<string>();

        public DeinstallerTests()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Root))
            {
                previousInstallDirectory = key.GetValue("InstallDirectory");
                key.SetValue("InstallDirectory", installDir);
            }
            Directory.CreateDirectory(installDir);
            // Tests parse their own options into the shared Globals.CommandLine, so each test
            // starts from an empty command line.
            Globals.CommandLine.Parse(new string[0]);
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Root))
            {
                if (previousInstallDirectory != null)
                {
                    key.SetValue("InstallDirectory", previousInstallDirectory);
                }
                else
                {
                    // false: no exception when the value is already gone.
                    key.DeleteValue("InstallDirectory", false);
                }
            }
            foreach (string name in names)
            {
                // false: a name whose key the deinstaller already removed is skipped without an
                // exception.
                Registry.LocalMachine.DeleteSubKeyTree(Root + name, false);
            }
            Directory.Delete(installDir, true);
        }

        /// <summary>
        /// Writes a record marked Installed with the given version, and the required core version
        /// only when one is given.
        /// </summary>
        private string Install(string name, string version, string requiredCoreVersion = null)
        {
            names.Add(name);
            ApplicationInstallationRegistry record = new ApplicationInstallationRegistry(name);
            record.InstalledVersion = new Version(version);
            record.InstallationStatus = InstallationStatusValue.Installed;
            if (requiredCoreVersion != null)
            {
                record.RequiredCoreVersion = new Version(requiredCoreVersion);
            }
            // The record is closed before the program reads it.
            record.Close();
            string folder = installDir + name.ToLowerInvariant() + "." + version + "/";
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Tests use this key as the sign that an application counts as installed.
        /// </summary>
        private static bool HasInstallationKey(string name)
        {
            return Registry.LocalMachine.OpenSubKey(Root + name + @"\Installation") != null;
        }

        /// <summary>
        /// Depth-first by Name, checking the control itself before its children; returns the first
        /// match or null.
        /// </summary>
        private static Control Find(Control root, string name)
        {
            if (root.Name == name)
            {
                return root;
            }
            foreach (Control child in root.Controls)
            {
                Control found = Find(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// What a mouse click on a check box cell runs: the cell becomes current, then the grid's
        /// content click toggles it and raises CellContentClick.
        /// </summary>
        private static void ClickCheckBox(DataGridView grid, DataGridViewCell cell)
        {
            // Made current first, as a real click would do, before the content click is raised.
            grid.CurrentCell = cell;
            // OnCellContentClick is not public, so reflection calls it on the grid.
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(cell.ColumnIndex, cell.RowIndex) });
        }

        /// <summary>
        /// Disabled buttons are skipped, so a page whose Next is not enabled yet is simply tried
        /// again on the next tick.
        /// </summary>
        private static void Click(Control page, string button)
        {
            Button b = (Button)Find(page, button);
            if (b.Enabled)
            {
                b.PerformClick();
            }
        }

        /// <summary>
        /// Starts TelveRix as Main does; every 100 ms the "user" looks at the page shown (noted as
        /// "page type: message") and acts on it. Closes the program after 60 s.
        /// </summary>
        private static int RunAsUser(string[] args, List<string> pagesSeen, Action<Control> act)
        {
            DateTime start = DateTime.Now;
            // A WinForms timer ticks on the UI thread inside the message loop that Program.Run
            // starts, so the handler can touch controls directly.
            Timer user = new Timer { Interval = 100 };
            user.Tick += delegate
            {
                // Safety net: a wizard that waits for input no action gives still ends, and the
                // "timeout" entry shows up in pagesSeen.
                if (DateTime.Now - start > TimeSpan.FromSeconds(60))
                {
                    pagesSeen.Add("timeout");
                    Application.Exit();
                    return;
                }
                // The wizard shows each page as the first child of the container named
                // "DixStateFormContainer" inside FormMain.
                Form main = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is FormMain);
                Control container = main == null ? null : Find(main, "DixStateFormContainer");
                // Before the main form or its first page exists there is nothing to look at yet.
                if (container == null || container.Controls.Count == 0)
                {
                    return;
                }
                Control page = container.Controls[0];
                Control message = Find(page, "lblMessage");
                string seen = page.GetType().Name + ": " + (message == null ? "" : message.Text);
                // Only changes of page or message are noted, so many ticks on one page give a
                // single entry.
                if (pagesSeen.Count == 0 || pagesSeen[pagesSeen.Count - 1] != seen)
                {
                    pagesSeen.Add(seen);
                }
                // The action runs on every tick, even on a page already seen, so actions must be
                // harmless when repeated.
                act(page);
            };
            user.Start();
            try
            {
                // Blocks until the program ends and returns its exit code.
                return Program.Run(args);
            }
            finally
            {
                // Disposed so the timer does not keep ticking into later tests.
                user.Dispose();
            }
        }

        [Fact]
        public void UserDeinstallsOneApplication()
        {
            // A second application with a data record: -deinstalldata has something to list, and
            // it must survive the run.
            string other = app + "other";
            string folder = Install(app, "1.2.3.0");
            string otherFolder = Install(other, "2.0.0.0");
            ApplicationDataInstallationRegistry dataRecord = new ApplicationDataInstallationRegistry(other);
            dataRecord.InstalledDataVersion = new Version(4, 0, 0, 0);
            dataRecord.Close();
            List<string> pages = new List<string>();
            // what the page's Next follows on the state's next update
            bool? anySelectedAfterTick = null;
            bool? anySelectedAfterUntick = null;

            // started on the application data (only other has some), the user chooses the applications: the page lists them
            int exitCode = RunAsUser(new[] { "-deinstalldata" }, pages, page =>
            {
                // Pages are matched by type name, and pages not listed are left alone.
                switch (page.GetType().Name)
                {
                    case "FormSelectInstallationChanges":
                        ((RadioButton)Find(page, "rbDeinstallApplications")).Checked = true;
                        Click(page, "btnNext");
                        break;
                    case "FormSelectDeinstallApplications":
                        DataGridView grid = (DataGridView)Find(page, "dataGrid");
                        // Null until the grid lists the application; a later tick tries again.
                        DataGridViewRow appRow = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(row => Equals(row.Cells["DisplayName"].Value, app));
                        // Runs only once, since anySelectedAfterTick is set inside; starting from
                        // nothing selected, three toggles leave the row ticked, so only app gets
                        // deinstalled.
                        if (anySelectedAfterTick == null && appRow != null)
                        {
                            DataGridViewCell box = appRow.Cells["Selected"];
                            // The page's Data is what the Next button follows on the next update
                            // of the state.
                            DeinstallerData data = ((FormDeinstallerApplicationBase)page).Data;
                            ClickCheckBox(grid, box);
                            anySelectedAfterTick = data.IsAnyApplicationSelected();
                            ClickCheckBox(grid, box);
                            anySelectedAfterUntick = data.IsAnyApplicationSelected();
                            ClickCheckBox(grid, box);
                        }
                        Click(page, "btnNext");
                        break;
                    case "FormDeinstallationDone":
                        Click(page, "btnNext");
                        break;
                }
            });

            // True after the first toggle and false after the second show that each click goes
            // through to the data.
            Assert.True(anySelectedAfterTick);
            Assert.False(anySelectedAfterUntick);
            Assert.Equal(0, exitCode);
            Assert.False(Directory.Exists(folder));
            Assert.False(HasInstallationKey(app));
            // The unselected application keeps both its folder and its record.
            Assert.True(Directory.Exists(otherFolder));
            Assert.True(HasInstallationKey(other));
            Assert.Contains(pages, p => p.StartsWith("FormDeinstallationDone"));
        }

        [Fact]
        public void SilentRunDeinstallsAllApplications()
        {
            string folder = Install(app, "1.2.3.0");
            List<string> pages = new List<string>();

            // Silent run: no action is needed, and no select or done page may appear.
            int exitCode = RunAsUser(new[] { "-deinstall", "-application=all", "-userinteractive=false" }, pages, page => { });

            Assert.Equal(0, exitCode);
            Assert.False(Directory.Exists(folder));
            Assert.False(HasInstallationKey(app));
            Assert.DoesNotContain(pages, p => p.StartsWith("FormSelect") || p.StartsWith("FormDeinstallationDone"));
        }

        [Fact]
        public void UserDeinstallsApplicationData()
        {
            string folder = Install(app, "1.2.3.0");
            ApplicationDataInstallationRegistry dataRecord = new ApplicationDataInstallationRegistry(app);
            dataRecord.InstalledDataVersion = new Version(4, 0, 0, 0);
            dataRecord.Close();
            // The data folder is the application name followed by "Data/" in the install
            // directory.
            string dataFolder = installDir + app + "Data/";
            Directory.CreateDirectory(dataFolder);
            List<string> pages = new List<string>();

            int exitCode = RunAsUser(new[] { "-deinstalldata" }, pages, page =>
            {
                switch (page.GetType().Name)
                {
                    case "FormSelectInstallationChanges":
                        ((RadioButton)Find(page, "rbDeinstallData")).Checked = true;
                        Click(page, "btnNext");
                        break;
                    case "FormSelectDeinstallData":
                        DataGridView grid = (DataGridView)Find(page, "dataGrid");
                        foreach (DataGridViewRow row in grid.Rows)
                        {
                            // A row already ticked is left alone, since the action runs on every
                            // tick and a second click would untick it.
                            if (row.Cells["DataDisplayName"].Value.ToString().StartsWith(app + " ") && !Equals(row.Cells["Selected"].Value, true))
                            {
                                ClickCheckBox(grid, row.Cells["Selected"]);
                            }
                        }
                        Click(page, "btnNext");
                        break;
                    case "FormDeinstallationDone":
                        Click(page, "btnNext");
                        break;
                }
            });

            Assert.Equal(0, exitCode);
            Assert.False(Directory.Exists(dataFolder));
            // Only the DataInstallation key goes; the application's folder and Installation key
            // stay.
            Assert.Null(Registry.LocalMachine.OpenSubKey(Root + app + @"\DataInstallation"));
            Assert.True(Directory.Exists(folder));
            Assert.True(HasInstallationKey(app));
        }

        [Fact]
        public void AutostartChoiceWritesAndRemovesTheRunValue()
        {
            const string Run = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            // Creates the Run key so it can be opened for reading below even when the wizard
            // writes nothing.
            Registry.LocalMachine.CreateSubKey(Run).Close();
            Install("CoreApplication", "3.0.0.0");
            // Two wizard runs: the first turns autostart on and the second turns it off again.
            foreach (bool autostart in new[] { true, false })
            {
                RunAsUser(new[] { "-deinstall" }, new List<string>(), page =>
                {
                    switch (page.GetType().Name)
                    {
                        case "FormSelectInstallationChanges":
                            ((RadioButton)Find(page, "rbChangeAutostart")).Checked = true;
                            Click(page, "btnNext");
                            break;
                        case "FormSelectAdditionalParameters":
                            ((CheckBox)Find(page, "chkAutostart")).Checked = autostart;
                            Click(page, "btnNext");
                            break;
                    }
                });
                string value = (string)Registry.LocalMachine.OpenSubKey(Run).GetValue("SELRIRENDiXManager");
                if (autostart)
                {
                    // Points at the core's exe in its versioned folder below the install
                    // directory.
                    Assert.Equal(installDir + "CoreApplication.3.0.0.0/" + Globals.GetApplicationExeName("CoreApplication"), value);
                }
                else
                {
                    Assert.Null(value);
                }
            }
        }

        [Fact]
        public void WithoutInstalledApplicationsTheNoApplicationsPageEndsTheRun()
        {
            List<string> pages = new List<string>();

            int exitCode = RunAsUser(new[] { "-deinstall" }, pages, page =>
            {
                switch (page.GetType().Name)
                {
                    case "FormSelectInstallationChanges":
                        ((RadioButton)Find(page, "rbDeinstallApplications")).Checked = true;
                        Click(page, "btnNext");
                        break;
                    case "FormDeinstallerApplicationBase":
                        Click(page, "btnNext");
                        break;
                }
            });

            Assert.Equal(0, exitCode);
            // With nothing installed the run ends on the base page, with the message saying that
            // no applications are installed.
            Assert.Equal("FormDeinstallerApplicationBase: " + DIX.Text.States.NoDixApplicationsInstalled, pages.Last());
        }
        private static ApplicationDeinstallInfo Info(string name, string requiredCoreVersion)
        {
            return new ApplicationDeinstallInfo
            {
                ApplicationName = name,
                ApplicationDisplayName = name,
                RequiredCoreVersion = new Version(requiredCoreVersion)
            };
        }

        [Fact]
        public void TickingTheCoreTicksWhatNeedsItAndUntickingSuchAnApplicationUnticksTheCore()
        {
            DeinstallerData data = new DeinstallerData(DeinstallerMode.Deinstall);
            // Drops whatever the constructor listed from the registry, so only the three entries
            // below are in play.
            data.Clear();
            ApplicationDeinstallInfo core = Info("coreapplication", "0.0.0.0");
            ApplicationDeinstallInfo needsCore = Info(app + "a", "1.0.0.0");
            ApplicationDeinstallInfo standalone = Info(app + "b", "0.0.0.0");
            data.AddRange(new[] { core, needsCore, standalone });
            // The grid reports edits through this interface; calling it directly does what a click
            // in the grid would do.
            IDataCollectionEditEvents<ApplicationDeinstallInfo> events = data;
            // Column 0 is the selection column.
            DataGridColumnInfo selected = data.CollectionAdapter.ColumnInfos[0];

            core.Selected = true;
            events.ValueChanged(core, selected);
            Assert.True(needsCore.Selected);
            Assert.False(standalone.Selected);

            // Unticking an entry that needs the core also unticks the core.
            needsCore.Selected = false;
            events.ValueChanged(needsCore, selected);
            Assert.False(core.Selected);
        }

        [Fact]
        public void CoreApplicationIsDeinstalledLast()
        {
            string coreFolder = Install("CoreApplication", "3.0.0.0");
            string folder = Install(app, "1.0.0.0", "3.0.0.0");
            // Selects every listed application.
            Globals.CommandLine.Parse(new[] { "-application=all" });
            DeinstallerData data = new DeinstallerData(DeinstallerMode.Deinstall);
            // The listing puts the core first.
            Assert.Equal("coreapplication", data.First(a => a.ApplicationName == "coreapplication" || a.ApplicationName == app).ApplicationName);

            DixDeinstaller deinstaller = new DixDeinstaller();
            deinstaller.Deinstall(data);

            // The display name left current after the run is the core's, so the core was removed
            // last.
            Assert.Equal(data.First(a => a.IsCoreApplication()).ApplicationDisplayName, deinstaller.CurrentApplicationDisplayName);
            Assert.False(Directory.Exists(coreFolder));
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void MsiInstallationIsLeftToMsiexecAndNotCleanedUp()
        {
            string folder = Install(app, "1.0.0.0");
            // Marks the record as an MSI installation with a product code that is not a GUID.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Root + app + @"\Installation"))
            {
                key.SetValue("MsiInstallation", "true");
                key.SetValue("ProductCode", "no product code");
            }
            Globals.CommandLine.Parse(new[] { "-application=" + app });
            DeinstallerData data = new DeinstallerData(DeinstallerMode.Deinstall);

            new DixDeinstaller().Deinstall(data);

            // The application is selected, but its folder and record are left untouched.
            Assert.True(data.Single(a => a.ApplicationName == app).Selected);
            Assert.True(Directory.Exists(folder));
            Assert.True(HasInstallationKey(app));
        }

        [Fact]
        public void WithoutAnInfoFileTheApplicationsOwnExeUninstallsIt()
        {
            string folder = Install(app, "1.0.0.0");
            // what the application's installer listed: a file outside its folder, so only the uninstaller removes it
            string installedFile = installDir + app + ".txt";
            File.WriteAllText(installedFile, "");
            // Lists the file the uninstaller has to remove.
            File.WriteAllText(folder + "ApplicationInstaller.installed.txt", installedFile);
            // Copied under the name the deinstaller looks for as the application's own exe.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ApplicationInstaller.exe"), folder + Globals.GetApplicationExeName(app));
            Globals.CommandLine.Parse(new[] { "-application=" + app });

            new DixDeinstaller().Deinstall(new DeinstallerData(DeinstallerMode.Deinstall));

            Assert.False(File.Exists(installedFile));
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void AFailingRemovalEndsTheRunWithAnError()
        {
            Install(app, "1.0.0.0");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Root + app + @"\Installation"))
            {
                key.SetValue("MsiInstallation", "true");
                // a valid product code starts msiexec, which Mono does not have
                key.SetValue("ProductCode", Guid.NewGuid().ToString());
            }

            int exitCode = RunAsUser(new[] { "-deinstall", "-application=" + app, "-userinteractive=false" }, new List<string>(), page => { });

            // The double cast turns the error code's unsigned value into the signed exit code
            // Program.Run returns.
            Assert.Equal((int)(uint)TelveRixApplicationErrorCodes.ERR_EXCEPTION, exitCode);
        }

        [Fact]
        public void ListingTakesInstalledApplicationsOrInstalledDataAndHidesXds()
        {
            string dataOnly = app + "data";
            Install(app, "1.0.0.0");
            // Its record exists, but the listing has to hide it; it shows up as "xds" because of
            // the lower-case key names.
            Install("XDS", "1.0.0.0");
            // Added by hand, since this name gets only a data record and no Install call.
            names.Add(dataOnly);
            ApplicationDataInstallationRegistry dataRecord = new ApplicationDataInstallationRegistry(dataOnly);
            dataRecord.InstalledDataVersion = new Version(2, 0, 0, 0);
            dataRecord.Close();

            // Deinstall mode lists installed applications; DeinstallData mode lists installed
            // data.
            List<string> applications = new DeinstallerData(DeinstallerMode.Deinstall).Select(a => a.ApplicationName).ToList();
            List<string> data = new DeinstallerData(DeinstallerMode.DeinstallData).Select(a => a.ApplicationName).ToList();

            Assert.Contains(app, applications);
            Assert.DoesNotContain(dataOnly, applications);
            Assert.DoesNotContain("xds", applications);
            Assert.Contains(dataOnly, data);
            Assert.DoesNotContain(app, data);
        }
    }
}

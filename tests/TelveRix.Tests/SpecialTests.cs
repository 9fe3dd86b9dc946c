/*
 * Tests how the installer picks and runs a special installer named in the TelveRixInfo file, and
 * how the data grid adapter binds an editable list. Each special-installer test writes a
 * TelveRixInfo XML into a fresh temporary folder and points Globals.TelveRixInfoFile at it, which
 * Globals.SpecialInstaller and Globals.Directories then follow. In finally, the test resets that
 * global and deletes the folder. The data installer test also sets InstallDirectory under
 * HKLM\SOFTWARE\TordeRio\Dix and restores it afterwards, so it needs write access to that key. The
 * grid test uses a two-row list whose edit events spread one check to every row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using TordeRio.Dix.InstallerApplication;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Special;
using TordeRio.Dix.InstallerApplication.Special.ApplicationData;
using TordeRio.Dix.InstallerApplication.Special.JALDANIA;
using TordeRio.Dix.InstallerApplication.Special.NoLeak;
using TordeRio.Dix.InstallerApplication.States;
using TordeRio.Dix.InstallerApplicationCommon;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.DataGrid;
using TordeRio.Dix.Tools.Installer.Registry;
using Xunit;

namespace TelveRix.Tests
{
    public class SpecialTests
    {
        /// <summary>
        /// Creates dir and serializes a TelveRixInfo holding only the special installer name and
        /// custom parameters under the standard file name. Returns the full path for
        /// Globals.TelveRixInfoFile.
        /// </summary>
        private static string WriteInfo(string dir, string specialInstallerName, string customParameters)
        {
            Directory.CreateDirectory(dir);
            TelveRixInfo info = new TelveRixInfo();
            info.UserInteractions.SpecialInstallerName = specialInstallerName;
            info.UserInteractions.CustomParameters = customParameters;
            string file = Path.Combine(dir, TelveRixInfo.TelveRixInfoFileName);
            TelveRixInfo.Serializer.ToXmlFile(info, file);
            return file;
        }

        /// <summary>
        /// Collects the status messages a special installer reports; the tests pass it only to
        /// satisfy the call.
        /// </summary>
        private class Feedback : ISpecialDataInstallation
        {
            public List<string> Messages = new List<string>();
            public void UpdateStatus(string msg) { Messages.Add(msg); }
        }

        [Fact]
        public void FactoryPicksTheNamedSpecialInstallerElseTheBase()
        {
            string dir = Path.Combine(Path.GetTempPath(), "SpecialTests" + Guid.NewGuid().ToString("N"));
            try
            {
                // Naming SpecialInstallerJALDANIA selects that installer and, with it, its own
                // directories class.
                Globals.TelveRixInfoFile = WriteInfo(Path.Combine(dir, "a"), "SpecialInstallerJALDANIA", "");
                Assert.Equal("SpecialInstallerJALDANIA", Globals.SpecialInstaller.Name);
                Assert.IsType<SpecialJALDANIADirectories>(Globals.Directories);

                // An unknown name falls back to the base installer and base directories rather
                // than failing.
                Globals.TelveRixInfoFile = WriteInfo(Path.Combine(dir, "b"), "NoSuchInstaller", "");
                Assert.IsType<SpecialInstallerBase>(Globals.SpecialInstaller);
                Assert.IsType<SpecialDirectoriesBase>(Globals.Directories);

                // A path with no file behind it also falls back to the base installer.
                Globals.TelveRixInfoFile = Path.Combine(dir, "missing", TelveRixInfo.TelveRixInfoFileName);
                Assert.IsType<SpecialInstallerBase>(Globals.SpecialInstaller);
            }
            finally
            {
                // Globals is static; clearing the file keeps later tests from picking up this
                // test's installer.
                Globals.TelveRixInfoFile = "";
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DataInstallerCopiesDataAndWritesItsRecord()
        {
            string app = "DataTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string dir = Path.Combine(Path.GetTempPath(), "SpecialTests" + Guid.NewGuid().ToString("N"));
            string installDir = Path.Combine(dir, "Install") + Path.DirectorySeparatorChar;
            // CreateSubKey opens the key if it already exists, so the old InstallDirectory value
            // is saved first. Writing under HKLM needs administrator rights.
            RegistryKey dixKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\TordeRio\Dix");
            object oldInstallDir = dixKey.GetValue("InstallDirectory");
            try
            {
                // The trailing separator matters: the data path is built by concatenating it with
                // the application data sub-directory.
                dixKey.SetValue("InstallDirectory", installDir);
                // The data sits in Pkg\Data, next to Pkg\Installer, where the info file is written
                // below.
                Directory.CreateDirectory(Path.Combine(dir, "Pkg", "Data", "Maps"));
                File.WriteAllText(Path.Combine(dir, "Pkg", "Data", "Maps", "a.txt"), "map");
                // The custom parameters are semicolon-separated name=value pairs. ApplicationName,
                // DataVersion and Content are all read back from the registry record below.
                Globals.TelveRixInfoFile = WriteInfo(Path.Combine(dir, "Pkg", "Installer"), "ApplicationDataInstaller",
                    "ApplicationName=" + app + ";DataVersion=1.2.3.4;Content=Maps");
                // InstallerInfo and InstallationSource are set by hand because InstallerData is
                // built directly here.
                InstallerData data = new InstallerData(Globals.TelveRixInfoFile);
                data.InstallerInfo = TelveRixInfo.LoadFromXmlFile(Globals.TelveRixInfoFile);
                data.InstallationSource = Globals.TelveRixInfoFile;

                SpecialInstallerBase installer = Globals.SpecialInstaller;
                // BeforeRunDialog is expected to return 0 and to leave font installation off for
                // the data installer.
                Assert.Equal(0, installer.BeforeRunDialog(data));
                Assert.False(data.SpecialParameters.InstallFonts);
                Assert.True(installer.IsThereAnySpecialDataToInstall());
                Assert.Equal(0, installer.InstallSpecialData(new Feedback()));

                // Data lands in InstallDirectory plus the application's data sub-directory,
                // keeping the Maps sub-folder.
                Assert.Equal("map", File.ReadAllText(Path.Combine(installDir + DixDirectories.GetApplicationDataSubDirectory(app), "Maps", "a.txt")));
                ApplicationDataInstallationRegistry record = new ApplicationDataInstallationRegistry(app);
                Assert.Equal(new Version(1, 2, 3, 4), record.InstalledDataVersion);
                Assert.Equal("Maps", record.InstalledDataContent);
                Assert.Equal("ApplicationDataInstaller", record.SpecialDataInstaller);
                // Close releases the key before finally deletes the application's subtree.
                record.Close();

                // Without the Data folder each data installer reports it and leaves the installed data.
                Directory.Delete(Path.Combine(dir, "Pkg", "Data"), true);
                // The installer already used, a fresh ApplicationDataInstaller and the NoLeak
                // installer each get the same data.
                foreach (SpecialInstallerBase dataInstaller in new SpecialInstallerBase[] { installer, new ApplicationDataInstaller(), new SpecialInstallerNoLeak() })
                {
                    dataInstaller.BeforeRunDialog(data);
                    // Any nonzero code counts as the report, and the data installed earlier must
                    // stay untouched.
                    Assert.NotEqual(0, dataInstaller.InstallSpecialData(new Feedback()));
                    Assert.Equal("map", File.ReadAllText(Path.Combine(installDir + DixDirectories.GetApplicationDataSubDirectory(app), "Maps", "a.txt")));
                }
            }
            finally
            {
                Globals.TelveRixInfoFile = "";
                // Restores the value as it was found: deleted if it did not exist, otherwise set
                // back.
                if (oldInstallDir == null) dixKey.DeleteValue("InstallDirectory", false); else dixKey.SetValue("InstallDirectory", oldInstallDir);
                dixKey.Close();
                // The record lives under a subkey named after the random application name; false
                // skips a missing subtree without throwing.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\TordeRio\Dix\" + app, false);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DataInstallerWithoutApplicationNameReportsItsCode()
        {
            string dir = Path.Combine(Path.GetTempPath(), "SpecialTests" + Guid.NewGuid().ToString("N"));
            try
            {
                // These custom parameters carry a data version but no ApplicationName.
                Globals.TelveRixInfoFile = WriteInfo(Path.Combine(dir, "Installer"), "ApplicationDataInstaller", "DataVersion=1.0.0.0");
                InstallerData data = new InstallerData(Globals.TelveRixInfoFile);
                data.InstallerInfo = TelveRixInfo.LoadFromXmlFile(Globals.TelveRixInfoFile);
                SpecialInstallerBase installer = Globals.SpecialInstaller;
                installer.BeforeRunDialog(data);
                // The test expects exactly this code when ApplicationName is missing.
                Assert.Equal(0x10017052, installer.InstallSpecialData(new Feedback()));
            }
            finally
            {
                Globals.TelveRixInfoFile = "";
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A grid row with a bool Selected column and a Name column. GetValue picks by column key,
        /// and SetValue writes any edit to Selected, the only editable column.
        /// </summary>
        private class Row : IDataCollectionItemAdapter
        {
            public bool Selected;
            public string Name;

            public object GetValue(DataGridColumnInfo ci)
            {
                return ci.Key == "Selected" ? (object)Selected : Name;
            }

            public void SetValue(DataGridColumnInfo ci, object value)
            {
                Selected = (bool)value;
            }
        }

        /// <summary>
        /// Checking the first row checks the others too, as the deinstaller does for the core application.
        /// </summary>
        private class Rows : List<Row>, IDataCollectionEditEvents<Row>
        {
            /// <summary>
            /// The list allows every edit; the grid's own ReadOnly flag on the Name column still
            /// applies.
            /// </summary>
            public bool CanEditValue(Row item, DataGridColumnInfo col) { return true; }
            public bool IsValueEditable(Row item, DataGridColumnInfo col) { return true; }
            /// <summary>
            /// Returns true only when it changed other rows, which happens when row 0 is checked.
            /// The test then expects the grid to show row 1 checked too.
            /// </summary>
            public bool ValueChanged(Row item, DataGridColumnInfo col)
            {
                if (item == this[0] && item.Selected)
                {
                    ForEach(r => r.Selected = true);
                    return true;
                }
                return false;
            }
        }

        [Fact]
        public void GridCheckBoxIsWrittenBackAndOtherRowsFollow()
        {
            // Row 0 acts as the core application, row 1 as an application that follows it.
            Rows rows = new Rows { new Row { Name = "Core" }, new Row { Name = "App" } };
            DataListAdapter<Row> adapter = new DataListAdapter<Row>(rows);
            adapter.ColumnInfos = new DataGridColumnInfos
            {
                new DataGridColumnInfo { Type = typeof(bool), Key = "Selected", ReadOnly = false },
                new DataGridColumnInfo { Key = "Name", Caption = "Application" },
            };
            using (DataGridView grid = new DataGridView())
            {
                // A checkbox column is expected for the bool column, and a read-only grid column
                // for Name, which sets no ReadOnly of its own.
                new DataGridViewAdapter(grid).ConfigureGrid(adapter);
                Assert.Equal(2, grid.Rows.Count);
                Assert.IsType<DataGridViewCheckBoxColumn>(grid.Columns[0]);
                Assert.True(grid.Columns[1].ReadOnly);
                Assert.Equal("App", grid.Rows[1].Cells[1].Value);

                // Setting the cell in code is expected to reach Row.SetValue and then
                // Rows.ValueChanged, so both rows end up selected.
                grid.Rows[0].Cells[0].Value = true;

                Assert.True(rows[0].Selected);
                Assert.True(rows[1].Selected);
                Assert.Equal(true, grid.Rows[1].Cells[0].Value);
            }
        }
    }
}

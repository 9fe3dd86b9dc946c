/*
 * Tests for the installation and data-installation registry records under HKLM. Each test writes
 * values through a record class and closes it so the values are stored. It then reads them back
 * through a fresh record or the raw registry API. Every test instance gets its own random
 * application name, and Dispose deletes that name's key tree, so runs never see each other's
 * values. The listing test also shows that the global AllApplications key, which sits beside the
 * application keys, is left out of the application list.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using TordeRio.Dix.Tools.Installer.Registry;
using Xunit;

namespace TelveRix.Tests
{
    public class RegistryTests : IDisposable
    {
        /// <summary>
        /// Parent key of all application records; an application's own key is Root + app, with
        /// subkeys such as Installation below it.
        /// </summary>
        private const string Root = @"SOFTWARE\TordeRio\Dix\";
        /// <summary>
        /// Eight hex characters of a fresh GUID, e.g. "RegTest3f2a9c1b", so each xUnit test
        /// instance writes under a key no other test uses.
        /// </summary>
        private readonly string app = "RegTest" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public void Dispose()
        {
            // false: no exception when the key was never created, as when a test fails before
            // writing.
            Registry.LocalMachine.DeleteSubKeyTree(Root + app, false);
        }

        [Fact]
        public void InstallationRecordIsWrittenReadBackAndRemoved()
        {
            ApplicationInstallationRegistry record = new ApplicationInstallationRegistry(app);
            record.InstalledVersion = new Version(2, 1, 300, 4);
            record.InstallationStatus = InstallationStatusValue.Installed;
            record.OriginalApplicationName = "Domain." + app;
            record.ApplicationDirectoryContainsVersionNumber = false;
            // Close stores the record; the raw read and the new record below only see the values
            // after it.
            record.Close();

            // The version is stored in its dotted string form, read here straight from the
            // Installation subkey.
            Assert.Equal("2.1.300.4", (string)Registry.LocalMachine.OpenSubKey(Root + app + @"\Installation").GetValue("InstalledVersion"));
            ApplicationInstallationRegistry read = new ApplicationInstallationRegistry(app);
            Assert.Equal(new Version(2, 1, 300, 4), read.InstalledVersion);
            Assert.Equal("Domain." + app, read.OriginalApplicationName);
            Assert.False(read.ApplicationDirectoryContainsVersionNumber);
            Assert.True(read.IsApplicationInstalled());
            read.Close();

            // Deinstall through one fresh record, then a second fresh record shows that the status
            // really left the registry.
            new ApplicationInstallationRegistry(app).DeinstallApplication();
            Assert.False(new ApplicationInstallationRegistry(app).IsApplicationInstalled());
        }

        [Fact]
        public void InstalledStatusNeedsAVersion()
        {
            ApplicationInstallationRegistry record = new ApplicationInstallationRegistry(app);
            record.InstallationStatus = InstallationStatusValue.Installed;
            record.Close();
            // Status Installed alone is not enough: IsApplicationInstalled also needs an
            // InstalledVersion, which is never set here.
            Assert.False(new ApplicationInstallationRegistry(app).IsApplicationInstalled());
        }

        [Fact]
        public void DataRecordIsWrittenReadBackAndRemoved()
        {
            ApplicationDataInstallationRegistry record = new ApplicationDataInstallationRegistry(app);
            record.InstalledDataVersion = ApplicationDataInstallationRegistry.GetVersionFromString("1.2.3.4");
            record.InstalledDataContent = "Maps";
            record.Close();

            ApplicationDataInstallationRegistry read = new ApplicationDataInstallationRegistry(app);
            Assert.True(read.IsApplicationDataInstalled());
            Assert.Equal("Maps", read.InstalledDataContent);
            // DeinstallApplicationData runs before Close on the same record; a new record
            // afterwards finds no data.
            read.DeinstallApplicationData();
            read.Close();
            Assert.False(new ApplicationDataInstallationRegistry(app).IsApplicationDataInstalled());
        }

        [Fact]
        public void ListingHoldsApplicationsButNotTheGlobalKeys()
        {
            // True only if this test is about to create AllApplications, so cleanup removes only
            // what the test made.
            bool globalKeyMade = Registry.LocalMachine.OpenSubKey(Root + "AllApplications") == null;
            Registry.LocalMachine.CreateSubKey(Root + "AllApplications").Close();
            ApplicationInstallationRegistry record = new ApplicationInstallationRegistry(app);
            record.InstalledVersion = new Version(1, 0, 0, 0);
            record.InstallationStatus = InstallationStatusValue.Installed;
            record.Close();

            var names = ApplicationsRegistry.GetApplicationsFromRegistry();
            Assert.Contains(names, n => n.Equals(app, StringComparison.OrdinalIgnoreCase));
            // AllApplications shares the Root parent with the application keys but must not be
            // reported as an application.
            Assert.DoesNotContain(names, n => n.Equals("AllApplications", StringComparison.OrdinalIgnoreCase));
            Assert.True(ApplicationInstallationRegistryManager.IsAnyApplicationInstalled());
            if (globalKeyMade)
            {
                Registry.LocalMachine.DeleteSubKeyTree(Root + "AllApplications", false);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using TordeRio.Dix.Configuration;
using TordeRio.Dix.Configuration.ConfigurationFile;
using TordeRio.Dix.Configuration.ConfigurationProperties;
using TordeRio.Dix.Configuration.Serialization.DataContractSerializer;
using TordeRio.Dix.Interfaces;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Component;
using TordeRio.Dix.Interfaces.Configuration;
using TordeRio.Dix.Interfaces.License;
using TordeRio.Dix.Interfaces.Packages;
using TordeRio.Dix.Packages;
using TordeRio.Dix.Tools;
using Xunit;
using DIX = TordeRio.Dix.InstallerApplication.DIX;

namespace TelveRix.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// A nested configuration class, with defaults 10 and 1x1 that the written file is compared
        /// against.
        /// </summary>
        private class Layout : DixConfigurationClass
        {
            public int Width { get; set; } = 10;
            public Size Size { get; set; } = new Size(1, 1);
        }

        /// <summary>
        /// The properties cover value, string, Color, enum, array and list types. LastUser is a
        /// setting, and Volume is a global setting stored under the component "Shared".
        /// </summary>
        private class TestRoot : DixRootConfigurationClass
        {
            public Layout Layout = new Layout();
            public int Count { get; set; } = 3;
            public string Title { get; set; } = "title";
            public Color Back { get; set; } = Color.White;
            public DockStyle Dock { get; set; } = DockStyle.None;
            public string[] Lines { get; set; } = new string[0];
            public List<string> Items { get; set; } = new List<string>();
            [DixSetting]
            public string LastUser { get; set; } = "";
            [DixGlobalSetting(MapToComponent = "Shared")]
            public int Volume { get; set; } = 1;
        }

        /// <summary>
        /// With the catalog enabled, configurations are read from the encrypted files it lists.
        /// </summary>
        private class PackagedRoot : TestRoot
        {
            public override bool ConfigurationFileCatalogEnabled { get { return true; } }
        }

        /// <summary>
        /// The developer and settings directories are the configuration directory, so every file
        /// lands in the one temp folder.
        /// </summary>
        private class Context : IDixComponentConfigurationContext
        {
            public string ComponentName { get; set; }
            public string ConfigurationDirectory { get; set; }
            public string DeveloperConfigurationDirectory { get { return ConfigurationDirectory; } }
            public string SettingsDirectory { get { return ConfigurationDirectory; } }
            public string ApplicationName { get; set; }
            public string TempDirectory { get { return Path.GetTempPath(); } }
        }

        /// <summary>
        /// The name given here becomes the middle part of the file name, as in
        /// "Comp.Release001.xml".
        /// </summary>
        private class Configuration : IDixConfiguration
        {
            private readonly string name;

            public Configuration(string name, DixConfigurationSystem system)
            {
                this.name = name;
                ConfigurationSystem = system;
            }

            public string DisplayName { get { return name; } }
            public string DisplayNameWithId { get { return name + " (1)"; } }
            public int ConfigurationId { get { return 1; } }
            public bool IsReleaseConfiguration() { return true; }
            public bool IsDefaultConfiguration() { return false; }
            public bool IsDeveloperConfiguration() { return false; }
            public string GetConfigurationName() { return name; }
            public bool IsRreadOnly() { return false; }
            public DixCountry GetCountry() { return DixCountry.All; }
            public DixConfigurationSystem ConfigurationSystem { get; private set; }
        }

        private class BuildContext : IDixBuildContext
        {
            public Version BuildVersion { get { return new Version(2, 0, 7, 1); } }
            public string ApplicationName { get { return "ConfigurationTests"; } }
            public string CodeModuleDirectory { get { return ""; } }
            public IDixComponent CurrentComponent { get; set; }
            public bool BuildVehicleDataPackagesEnabled { get { return false; } }
            public void AddFileToCommit(string file) { }
            public string CustomParameters { get; set; }
        }

        private static Context TempContext()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ConfigurationTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // A new application name each time gives a registry key of its own, which the settings
            // test deletes in finally.
            return new Context { ComponentName = "Comp", ConfigurationDirectory = folder, ApplicationName = "ConfigurationTests" + Guid.NewGuid().ToString("N") };
        }

        private static DixComponentConfiguration Load(Context context, TestRoot root)
        {
            DixComponentConfiguration configuration = new DixComponentConfiguration(context);
            configuration.SetComponentConfiguration(root);
            return configuration;
        }

        private static ConfigurationWriteContext Changes(IDixConfiguration configuration, TestRoot root)
        {
            // In Changes mode only values that differ from what the file would otherwise give are
            // written.
            return new ConfigurationWriteContext { WriteMode = ConfigurationPropertyWriteMode.Changes, Configuration = configuration, RootConfigurationClass = root };
        }

        [Fact]
        public void ComponentConfigurationIsWrittenAndReadBack()
        {
            Context context = TempContext();
            try
            {
                Configuration release = new Configuration("Release001", DixConfigurationSystem.Default);
                TestRoot root = new TestRoot();
                DixComponentConfiguration configuration = Load(context, root);
                root.Count = 7;
                root.Layout.Width = 20;
                root.Layout.Size = new Size(5, 6);
                // An alpha of 0x80 checks that transparency survives the round trip.
                root.Back = Color.FromArgb(0x80, 1, 2, 3);
                root.Dock = DockStyle.Left;
                root.Lines = new[] { "a", "b" };
                root.Items = new List<string> { "x" };
                // a string left null is not written, and the others still are
                root.Title = null;

                bool written;
                // The Default system writes "<component>.<configuration>.xml" into the
                // configuration directory.
                string file = configuration.WriteConfiguration(Changes(release, root), out written);
                Assert.True(written);
                Assert.Equal(Path.Combine(context.ConfigurationDirectory, "Comp.Release001.xml"), file);
                // Only changes are written; a Default-system file carries no system attribute.
                string xml = File.ReadAllText(file);
                Assert.DoesNotContain("<Title>", xml);
                Assert.DoesNotContain("ConfigurationSystem=", xml);

                TestRoot read = new TestRoot();
                // Title is read back as its default "title", because the null value was never
                // written.
                Load(context, read).ReadConfiguration(release, false);
                Assert.Equal(7, read.Count);
                Assert.Equal("title", read.Title);
                Assert.Equal(20, read.Layout.Width);
                Assert.Equal(new Size(5, 6), read.Layout.Size);
                // Colors are compared by ARGB value because Color equality also compares the name
                // and known-color state, not only the channels.
                Assert.Equal(root.Back.ToArgb(), read.Back.ToArgb());
                Assert.Equal(DockStyle.Left, read.Dock);
                Assert.Equal(new[] { "a", "b" }, read.Lines);
                Assert.Equal(new List<string> { "x" }, read.Items);

                // Back at the defaults, nothing is left to write and the old file goes (a null
                // value is one the reset does not overwrite).
                root.Title = "title";
                configuration.ResetToDefaultValues();
                configuration.WriteConfiguration(Changes(release, root), out written);
                Assert.False(written);
                Assert.False(File.Exists(file));
            }
            finally
            {
                DixDirectory.Delete(context.ConfigurationDirectory);
            }
        }

        [Fact]
        public void CdsFileOverridesMdsFileAndChangesAreMeasuredAgainstMds()
        {
            Context context = TempContext();
            try
            {
                // The MDS file has no suffix and the CDS file has "_CDS". Reading the CDS
                // configuration reads both, and CDS values win: Count 6 over 5, while Title and
                // Width come from MDS.
                File.WriteAllText(Path.Combine(context.ConfigurationDirectory, "Comp.Release001.xml"),
                    "<DixConfiguration Component=\"Comp\"><Count>5</Count><Title>mds</Title><Layout><Width>11</Width></Layout></DixConfiguration>");
                File.WriteAllText(Path.Combine(context.ConfigurationDirectory, "Comp.Release001_CDS.xml"),
                    "<DixConfiguration Component=\"Comp\"><Count>6</Count></DixConfiguration>");
                Configuration cds = new Configuration("Release001", DixConfigurationSystem.CDS);

                TestRoot root = new TestRoot();
                DixComponentConfiguration configuration = Load(context, root);
                configuration.ReadConfiguration(cds, false);
                Assert.Equal(6, root.Count);
                Assert.Equal("mds", root.Title);
                Assert.Equal(11, root.Layout.Width);

                // Title and Width equal the MDS values though not the defaults: no change of the CDS file.
                root.Dock = DockStyle.Top;
                bool written;
                // Count stays in the CDS file because its 6 differs from the MDS 5.
                string xml = File.ReadAllText(configuration.WriteConfiguration(Changes(cds, root), out written));
                Assert.Contains("ConfigurationSystem=\"CDS\"", xml);
                Assert.Contains("<Count>6</Count>", xml);
                Assert.Contains("<Dock>Top</Dock>", xml);
                Assert.DoesNotContain("<Title>", xml);
                Assert.DoesNotContain("<Width>", xml);
            }
            finally
            {
                DixDirectory.Delete(context.ConfigurationDirectory);
            }
        }

        [Fact]
        public void SettingsArePersistedAndWinOverTheFiles()
        {
            Context context = TempContext();
            // Writing under LocalMachine needs administrator rights on Windows.
            string applicationKey = @"SOFTWARE\TordeRio\Dix\" + context.ApplicationName;
            try
            {
                TestRoot root = new TestRoot { LastUser = "anna", Volume = 4, Count = 9 };
                ConfigurationPropertyDictionary properties = new ConfigurationPropertyDictionary();
                properties.ReflectRootConfigClass("Comp", root);
                properties.WriteToPropertyPersister(new ConfigurationWriteContext
                {
                    WriteMode = ConfigurationPropertyWriteMode.Settings,
                    Configuration = new Configuration("Release001", DixConfigurationSystem.Default),
                    RootConfigurationClass = root,
                    PersisterContext = PropertyPersisterContext.CreatePropertyPersister(context.ApplicationName, "Comp")
                });
                // Only settings go to the persister; a global setting goes to the component it maps to.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(applicationKey + @"\Comp"))
                {
                    Assert.Equal("anna", key.GetValue("LastUser"));
                    // Count is not a setting, so it never reaches the registry.
                    Assert.Null(key.GetValue("Count"));
                }
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(applicationKey + @"\Shared"))
                    Assert.Equal("4", key.GetValue("Volume"));

                TestRoot read = new TestRoot();
                ConfigurationPropertyDictionary readProperties = new ConfigurationPropertyDictionary();
                readProperties.ReflectRootConfigClass("Comp", read);
                ConfigurationFileNodeDictionary settings = new ConfigurationFileNodeDictionary();
                settings.ReadFromPropertyPersister(readProperties, new ConfigurationReadContext
                {
                    PersisterContext = PropertyPersisterContext.CreatePropertyPersister(context.ApplicationName, "Comp")
                });
                // Precedence as asserted below: settings over the configuration file over MDS.
                // LastUser is "anna" from settings, Count is 5 from the file over MDS 2, and Title
                // is "mds" because only MDS has it.
                ConfigurationFileNodeDictionary mds = new ConfigurationFileNodeDictionary { { "LastUser", "mds" }, { "Count", "2" }, { "Title", "mds" } };
                ConfigurationFileNodeDictionary file = new ConfigurationFileNodeDictionary { { "LastUser", "file" }, { "Count", "5" } };
                new ConfigurationPropertyMixer { PropertyDictionary = readProperties, MdsConfigurationFileDictionary = mds, ConfigurationFileDictionary = file, SettingsDictionary = settings }.MixProperties();

                Assert.Equal("anna", read.LastUser);
                // Volume comes from the "Shared" key, where the global setting was written.
                Assert.Equal(4, read.Volume);
                Assert.Equal(5, read.Count);
                Assert.Equal("mds", read.Title);
            }
            finally
            {
                // With false, a key that is missing does not throw, so cleanup works even if the
                // test failed early.
                Registry.LocalMachine.DeleteSubKeyTree(applicationKey, false);
                DixDirectory.Delete(context.ConfigurationDirectory);
            }
        }

        [Fact]
        public void ConfigurationPackageIsBuiltAndInstalledEncryptedWithItsCatalog()
        {
            IDixComponent component = DIX.Component;
            string directory = component.Directories.Configuration;
            string name = component.ComponentName;
            DixDirectory.Delete(component.Directories.Component);
            using (new ComponentTests.TestPackagePassword())
            try
            {
                Directory.CreateDirectory(directory);
                File.WriteAllText(Path.Combine(directory, name + ".Release001.xml"),
                    "<DixConfiguration><Count>5</Count><Layout><Width>11</Width></Layout></DixConfiguration>");
                File.WriteAllText(Path.Combine(directory, name + ".Release001_CDS.xml"),
                    "<DixConfiguration><Count>6</Count></DixConfiguration>");
                File.WriteAllText(Path.Combine(directory, name + ".Release002.xml"), "<DixConfiguration />");

                DixConfigurationPackage package = new DixConfigurationPackage(component);
                // "Configurations=001" picks Release001 and its CDS file and leaves Release002
                // out. The second part puts Width 42 into the developer file.
                BuildContext context = new BuildContext { CurrentComponent = component, CustomParameters = "Configurations=001;DeveloperConfiguration/Layout/Width=42" };
                IDixPackageFile packageFile = package.BuildPackage(context);

                DixDirectory.Delete(directory);
                package.InstallPackage(null, packageFile.GetPathAndNameOfZipFile(), null);

                // Only the chosen configurations come, encrypted, with the catalog and the developer values.
                Assert.Equal(
                    new[] { ".ConfigurationFileCatalog.enc", ".Developer.xml", ".Release001.enc", ".Release001_CDS.enc" },
                    Directory.GetFiles(directory).Select(f => Path.GetFileName(f).Substring(name.Length)).OrderBy(f => f, StringComparer.Ordinal));
                Assert.Contains("<Width>42</Width>", File.ReadAllText(Path.Combine(directory, name + ".Developer.xml")));

                Context configurationContext = new Context { ComponentName = name, ConfigurationDirectory = directory };
                Configuration cds = new Configuration("Release001", DixConfigurationSystem.CDS);
                TestRoot root = new PackagedRoot();
                Load(configurationContext, root).ReadConfiguration(cds, false);
                // The encrypted files are read through the catalog with the same CDS-over-MDS
                // rule: Count 6 from CDS, Width 11 from MDS.
                Assert.Equal(6, root.Count);
                Assert.Equal(11, root.Layout.Width);

                // A file the catalog does not hold is refused, not replaced by the defaults.
                string other = Path.Combine(directory, name + ".Release001_CDS.xml");
                File.WriteAllText(other, "<DixConfiguration><Count>7</Count></DixConfiguration>");
                DixConfigurationFile.EncryptConfiguationFile(other, DixTools.AppendDirectorySeparator(directory));
                // The plain file is removed, so only the new encrypted file, which the catalog
                // does not hold, remains to be read.
                File.Delete(other);
                Assert.ThrowsAny<Exception>(() => Load(configurationContext, new PackagedRoot()).ReadConfiguration(cds, false));
            }
            finally
            {
                // Both components' directories are cleared so packages and configuration files do
                // not carry over to other tests.
                DixDirectory.Delete(component.Directories.Component);
                DixDirectory.Delete(TordeRio.Dix.Packages.DIX.Component.Directories.Component);
            }
        }
    }
}

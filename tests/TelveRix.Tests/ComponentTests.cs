using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TordeRio.Dix.InstallerApplication;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Component;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.Packages;
using TordeRio.Dix.Packages;
using TordeRio.Dix.Tools;
using Xunit;
using DIX = TordeRio.Dix.InstallerApplication.DIX;

namespace TelveRix.Tests
{
    public class ComponentTests
    {
        private class BuildContext : IDixBuildContext
        {
            public Version BuildVersion { get { return new Version(2, 0, 7, 1); } }
            public string ApplicationName { get { return "ComponentTests"; } }
            public string CodeModuleDirectory { get { return ""; } }
            public IDixComponent CurrentComponent { get; set; }
            public bool BuildVehicleDataPackagesEnabled { get { return false; } }
            public void AddFileToCommit(string file) { }
            public string CustomParameters { get { return ""; } }
        }

        /// <summary>
        /// Backs up and restores one given directory. The name "Settings" set here is what is read
        /// back from the zipped package.
        /// </summary>
        private class SettingsBackup : DixBackupPackage
        {
            private readonly string directory;

            public SettingsBackup(IDixComponent component, string directory) : base(component)
            {
                this.directory = directory;
                SetPackageName("Settings");
                SetPackageId(new Guid("0c6f7a61-3f0e-4a55-9a3e-5f1f3e2b7d10"));
                SetPackageVersion(new Version(1, 2));
            }

            public override IDixPackageFile Backup() { return CreateBackupPackage(directory); }
            public override void Restore() { RestoreBackupPackage(directory); }
        }

        /// <summary>
        /// The package zip password is an encrypted literal whose key is not in the sources; the
        /// package tests put a literal of their own, encrypted with the key in the code, in its place.
        /// The packages are zipped, so they run behind the zip library's licence check.
        /// </summary>
        internal sealed class TestPackagePassword : IDisposable
        {
            /// <summary>
            /// The field is looked up once by name through reflection. If it is renamed, the type
            /// initializer fails and every test using this class fails with it.
            /// </summary>
            private static readonly FieldInfo field = typeof(CryptPackage).Assembly.GetType("TordeRio.Dix.Packages.DIX")
                .GetField("zipFilePassword", BindingFlags.Static | BindingFlags.NonPublic);
            /// <summary>
            /// The field is static, so the value it held before is kept here and put back in
            /// Dispose. This keeps one test's password from reaching the next.
            /// </summary>
            private readonly object original = field.GetValue(null);

            public TestPackagePassword()
            {
                Xceed.Utils.Licensing.LicenseCheck.MarkLicensedForTests();
                field.SetValue(null, new CryptPackage().Encrypt("ComponentTests"));
            }

            public void Dispose()
            {
                field.SetValue(null, original);
            }
        }

        private static string TempFolder()
        {
            // "N" gives 32 hex digits without dashes, so every call makes a new folder and tests
            // never share one.
            string folder = Path.Combine(Path.GetTempPath(), "ComponentTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void TraceErrorsTracesEachErrorCode()
        {
            StringWriter output = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(output);
            // Trace listeners are process-wide. The listener is removed in finally so later tests
            // do not write into this writer.
            Trace.Listeners.Add(listener);
            try
            {
                Assert.Equal(0, Program.Run(new[] { "-traceerrors" }));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            // Each code is traced in hex, in decimal and by name: 0x1001701E is 268435456 + 94238
            // = 268529694.
            Assert.Contains("0x1001701E 268529694 ERR_TELVERIX_VERSION", output.ToString());
            Assert.Contains("MultipleMsiInstallationsFound", output.ToString());
        }

        [Fact]
        public void WriteErrorInfoWritesTheTableFile()
        {
            // The file is deleted first so a copy left by an earlier run cannot make the test
            // pass.
            string file = Path.Combine(Path.Combine(Path.GetTempPath(), "TelveRix"), "TelveRixErrorInfo.xml");
            File.Delete(file);

            Assert.Equal(0, Program.Run(new[] { "-writeerrorinfo" }));

            XElement[] errors = XElement.Load(file).Elements("Error").ToArray();
            // There is one Error element for each value of the enum, no more and no fewer.
            Assert.Equal(Enum.GetValues(typeof(TelveRixApplicationErrorCodes)).Length, errors.Length);
            Assert.Contains(errors, e => (string)e.Attribute("Code") == "0x1001701F" && (string)e.Attribute("EnumText") == "ERR_NO_ADMIN_RIGHTS");
            File.Delete(file);
        }

        [Fact]
        public void PackageListIsBuiltAndInstalled()
        {
            IDixComponent component = DIX.Component;
            string texts = component.Directories.TextFiles;
            // Starting without the component directory means the first build finds no text files
            // and gives an empty list.
            DixDirectory.Delete(component.Directories.Component);
            // The try is the body of the using, so the finally cleanup runs before the password is
            // put back.
            using (new TestPackagePassword())
            try
            {
                IDixComponentBuilder builder = component.GetSupportedInterface<IDixComponentBuilder>();
                BuildContext context = new BuildContext { CurrentComponent = component };
                // A package without files is not built.
                Assert.Empty(builder.BuildComponent(context).GetPackageFiles());

                Directory.CreateDirectory(Path.Combine(texts, "sub"));
                File.WriteAllText(Path.Combine(texts, "DixText_en.xml"), "english");
                File.WriteAllText(Path.Combine(Path.Combine(texts, "sub"), "DixText_fr.xml"), "french");
                IDixPackageFileList built = builder.BuildComponent(context);
                IDixPackageFile packageFile = Assert.Single(built.GetPackageFiles());
                // The name is made of the component, the package and the build version, with the
                // version's dots turned into underscores.
                Assert.Equal("TelveRixApplication.TextFiles.2_0_7_1.dixpack", packageFile.ZipFileName);
                Assert.True(packageFile.IsPackageIdentical(packageFile.GetPathAndNameOfZipFile()));

                // The list goes through its XML file, as an installation reads it.
                built.SaveToXml();
                DixPackageFileList list = DixPackageFileList.CreateFromXmlFile(built.GetPathAndNameOfXmlFile());
                // The text folder is deleted before installing, so both files, including the one
                // in "sub", must come from the package.
                DixDirectory.Delete(texts);
                component.GetSupportedInterface<IDixComponentInstaller>().InstallComponent(null, list, null);

                Assert.Equal("english", File.ReadAllText(Path.Combine(texts, "DixText_en.xml")));
                Assert.Equal("french", File.ReadAllText(Path.Combine(Path.Combine(texts, "sub"), "DixText_fr.xml")));
            }
            finally
            {
                DixDirectory.Delete(component.Directories.Component);
                DixDirectory.Delete(TordeRio.Dix.Packages.DIX.Component.Directories.Component);
            }
        }

        [Fact]
        public void BackupPackageIsZippedAndRestored()
        {
            IDixComponent component = DIX.Component;
            string settings = TempFolder();
            string copies = TempFolder();
            using (new TestPackagePassword())
            try
            {
                File.WriteAllText(Path.Combine(settings, "a.txt"), "first");
                // The component's backup directory is created before Backup runs.
                Directory.CreateDirectory(component.Directories.Backup);
                DixBackupPackageList backups = new DixBackupPackageList();
                backups.Add(new SettingsBackup(component, settings));

                // The packages are copied to a folder of their own, and the XML list saved next is
                // the one the restore reads.
                IDixPackageFileList backupFiles = backups.Backup().CopyPackageFiles(copies);
                backupFiles.SaveToXml();
                Assert.Equal("Settings", CommonFunctions.GetDixPackageInfoFromPackageFile(backupFiles.GetPackageFiles()[0].GetPathAndNameOfZipFile()).Name);

                // The file is changed after the backup, so "first" can only come back from the
                // package.
                File.WriteAllText(Path.Combine(settings, "a.txt"), "changed");
                backups.Restore(DixPackageFileList.CreateFromXmlFile(backupFiles.GetPathAndNameOfXmlFile()));

                Assert.Equal("first", File.ReadAllText(Path.Combine(settings, "a.txt")));
            }
            finally
            {
                DixDirectory.Delete(settings);
                DixDirectory.Delete(copies);
                DixDirectory.Delete(component.Directories.Component);
                DixDirectory.Delete(TordeRio.Dix.Packages.DIX.Component.Directories.Component);
            }
        }
    }
}

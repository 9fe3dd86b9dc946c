/*
 * Tests for the zip, compress and update-archive services from DixObjectFactory. They work on a
 * small tree App\a.txt, App\sub\b.bin and App\sub\deep\c.dll built in a fresh temp folder per
 * test. The constructor marks the licence check as licensed in this AppDomain before any zip
 * object is made; one test uses a separate AppDomain to see the refusal. ZipDirectory names
 * entries relative to the folder above the source, so unzipping recreates App below the
 * destination. Dispose clears the signing key variable and deletes the temp root.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using TordeRio.Dix.InstallerApplicationCommon;
using TordeRio.Dix.Interfaces.Progress;
using TordeRio.Dix.Interfaces.Zip;
using TordeRio.Dix.Microkernel;
using TordeRio.Dix.SignTool;
using TordeRio.Dix.Tools;
using Xunit;

namespace TelveRix.Tests
{
    public class ZipTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "ZipTests" + Guid.NewGuid().ToString("N"));
        private readonly string source;
        private readonly string archive;

        public ZipTests()
        {
            // This must run before any IDixZip is created in this AppDomain.
            Xceed.Utils.Licensing.LicenseCheck.MarkLicensedForTests();
            source = Path.Combine(root, "App");
            archive = Path.Combine(root, "App.zip");
            Write(source, "a.txt", "alpha");
            Write(source, Path.Combine("sub", "b.bin"), "beta");
            Write(source, Path.Combine("sub", "deep", "c.dll"), "gamma");
        }

        public void Dispose()
        {
            // Cleared so the key file set by the update test is not seen by later tests.
            Environment.SetEnvironmentVariable(DixSignTool.KeyFileVariable, null);
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }
        }

        private static void Write(string folder, string name, string text)
        {
            string file = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        private static Dictionary<string, string> ReadAll(string folder)
        {
            // Keys are paths relative to the folder, starting with the separator, so two trees
            // compare by relative path and content.
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .ToDictionary(file => file.Substring(folder.Length), file => File.ReadAllText(file));
        }

        /// <summary>
        /// Records the messages of the three-argument SetProgress and its last part and count; the
        /// other members do nothing and never report an abort.
        /// </summary>
        private class ProgressRecorder : IDixProgress
        {
            public readonly List<string> Messages = new List<string>();
            public int LastPart;
            public int LastCount;

            public void SetProgress(int part, int countOfParts, string message)
            {
                Messages.Add(message);
                LastPart = part;
                LastCount = countOfParts;
            }

            public void SetProgress(int part, int countOfParts) { }
            public void End() { }
            public bool IsAborted { get { return false; } }
            public bool TraceEnabled { get; set; }
            public IDixProgress SubProgress { get { return null; } }
            public void Abort() { }
            public void DisplayIsVisible() { }
        }

        private static void CreateZip()
        {
            // Static with no captured state, so DoCallBack can run it in the other AppDomain.
            DixObjectFactory.CreateObject<IDixZip>();
        }

        [Fact]
        public void ZipIsRefusedWithoutALicence()
        {
            // a domain of its own, where no test has marked the licence stand-in licensed
            AppDomain domain = AppDomain.CreateDomain("Unlicensed", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                Exception e = Assert.ThrowsAny<Exception>(() => domain.DoCallBack(CreateZip));
                // the factory rethrows a plain Exception whose message holds the inner one
                Assert.Contains(typeof(LicenseException).FullName + ": The licence key could not be verified.", e.Message);
            }
            finally
            {
                // Unloading also unloads the assemblies loaded into that domain.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void FolderZipsWithPasswordAndUnzipsToTheSameFiles()
        {
            IDixZip zip = DixObjectFactory.CreateObject<IDixZip>();
            // true replaces any existing archive; "secret" is the password needed to read it back.
            zip.ZipDirectory(archive, source, true, "secret");
            string destination = Path.Combine(root, "out");
            // Unzipping recreates App below the destination.
            zip.UnzipDirectory(archive, destination, "secret");

            Assert.Equal(ReadAll(source), ReadAll(Path.Combine(destination, "App")));
        }

        [Fact]
        public void WrongPasswordThrowsAndWritesNothing()
        {
            IDixZip zip = DixObjectFactory.CreateObject<IDixZip>();
            zip.ZipDirectory(archive, source, true, "secret");
            string destination = Path.Combine(root, "out");

            // Both a wrong password and an empty one throw.
            Assert.ThrowsAny<Exception>(() => zip.UnzipDirectory(archive, destination, "wrong"));
            Assert.ThrowsAny<Exception>(() => zip.UnzipDirectory(archive, destination, ""));
            // Passes if the destination was never created or holds no files.
            Assert.False(Directory.Exists(destination) && Directory.GetFiles(destination, "*", SearchOption.AllDirectories).Length > 0);
        }

        [Fact]
        public void ProgressReportsEachItem()
        {
            IDixZip zip = DixObjectFactory.CreateObject<IDixZip>();
            ProgressRecorder progress = new ProgressRecorder();
            zip.Progress = progress;
            zip.ZipDirectory(archive, source, true, "secret");

            // One message per file, holding the bare file name; sorted because the test does not
            // fix the file order.
            Assert.Equal(new[] { "a.txt", "b.bin", "c.dll" }, progress.Messages.OrderBy(m => m).ToArray());
            // The last call reports part 3 of 3.
            Assert.Equal(3, progress.LastPart);
            Assert.Equal(3, progress.LastCount);
        }

        [Fact]
        public void VssFilesAreSkippedOnlyWhenExcluded()
        {
            // A source-control file that is kept unless ExcludeVssFiles is set.
            Write(source, Path.Combine("sub", "mssccprj.scc"), "vss");
            IDixZip zip = DixObjectFactory.CreateObject<IDixZip>();
            zip.ZipDirectory(archive, source, true, "secret");
            Assert.Contains(zip.GetFileNames(archive, "*", "secret"), name => name.EndsWith("mssccprj.scc"));

            zip.ExcludeVssFiles = true;
            zip.ZipDirectory(archive, source, true, "secret");
            List<string> names = zip.GetFileNames(archive, "*", "secret");
            // Back to the three original files only.
            Assert.Equal(3, names.Count);
            Assert.DoesNotContain(names, name => name.EndsWith("scc"));
        }

        [Fact]
        public void OverwriteReplacesTheArchiveAndOtherwiseAddsToIt()
        {
            string other = Path.Combine(root, "Other");
            Write(other, "d.txt", "delta");
            IDixZip zip = DixObjectFactory.CreateObject<IDixZip>();
            zip.ZipDirectory(archive, source, true, "secret");
            // false adds to the existing archive: 3 + 1 = 4 entries.
            zip.ZipDirectory(archive, other, false, "secret");
            Assert.Equal(4, zip.GetFileNames(archive, "*", "secret").Count);

            zip.ZipDirectory(archive, other, true, "secret");
            // true starts a new archive, so only Other\d.txt is left.
            Assert.Equal(new[] { Path.Combine("Other", "d.txt") }, zip.GetFileNames(archive, "*", "secret"));
        }

        [Fact]
        public void UnzipFileExtractsOnlyThatFile()
        {
            IDixZip zip = DixObjectFactory.CreateObject<IDixZip>();
            zip.ZipDirectory(archive, source, true, "secret");
            string destination = Path.Combine(root, "one") + Path.DirectorySeparatorChar;
            // The entry is named as it is stored, with its App prefix.
            zip.UnzipFile(archive, destination, Path.Combine("App", "sub", "b.bin"), true, "secret");

            // Only that file is written, at its stored path below the destination.
            Assert.Equal(new[] { Path.Combine(destination, "App", "sub", "b.bin") }, Directory.GetFiles(destination, "*", SearchOption.AllDirectories));
            Assert.Equal("beta", File.ReadAllText(Path.Combine(destination, "App", "sub", "b.bin")));
        }

        [Fact]
        public void ZipFilesTakesEveryNamedFileAndNoOther()
        {
            Write(source, "readme.txt", "r");
            Write(source, "notes.txt", "n");
            IDixZip zip = DixObjectFactory.CreateObject<IDixZip>();
            // Names are relative to source and no password is given; readme.txt and notes.txt are
            // taken, the three earlier files are not.
            zip.ZipFiles(archive, source, new[] { "readme.txt", "notes.txt" }, true);

            // Unlike ZipDirectory, ZipFiles stores entries without the source folder name.
            Assert.Equal(new[] { "notes.txt", "readme.txt" }, zip.GetFileNames(archive, "*", "").OrderBy(n => n).ToArray());
        }

        [Fact]
        public void CompressRoundTripsAByteArray()
        {
            IDixCompress compress = DixObjectFactory.CreateObject<IDixCompress>();
            // 50 copies of an 18-character phrase, 900 bytes in all, repetitive enough that
            // compression must shrink it.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("TelveRix compress ", 50)));
            byte[] packed;
            byte[] unpacked;
            compress.Compress(data, out packed);
            compress.Uncompress(packed, out unpacked);

            Assert.True(packed.Length < data.Length);
            Assert.Equal(data, unpacked);
        }

        private string MakeSfxFiles()
        {
            string sfx = Path.Combine(root, "Sfx");
            // Installer\ holds TelveRixInfo, the exe and a bin folder, with Applications\ beside
            // it.
            Write(sfx, Path.Combine("Installer", TelveRixInfo.TelveRixInfoFileName), "<TelveRixInfo />");
            Write(sfx, Path.Combine("Installer", "TelveRix.exe"), "exe");
            Write(sfx, Path.Combine("Installer", "bin", "x.dll"), "dll");
            Write(sfx, Path.Combine("Applications", "app.txt"), "app");
            return sfx;
        }

        [Fact]
        public void UpdateArchiveUnzipsToTheTelveRixInfoPathItReturns()
        {
            string keyFile = Path.Combine(root, "sign.key");
            using (RSA rsa = RSA.Create())
            {
                // A fresh RSA key pair including the private part, written as XML into the file
                // the signing variable names.
                File.WriteAllText(keyFile, rsa.ToXmlString(true));
            }
            Environment.SetEnvironmentVariable(DixSignTool.KeyFileVariable, keyFile);
            string update = Path.Combine(root, "Update." + DixUpdateInstallationZipFile.DixUpdateExtension);
            DixUpdateInstallationZipFile updateFile = new DixUpdateInstallationZipFile();
            updateFile.CreateArchive(update, MakeSfxFiles(), false);

            string telveRixInfoFilePath;
            // Returns the temp folder it unzipped to and, through the out parameter, the path of
            // TelveRixInfo inside it.
            string tempDir = updateFile.UnzipArchive(update, out telveRixInfoFilePath);
            try
            {
                Assert.Equal("<TelveRixInfo />", File.ReadAllText(telveRixInfoFilePath));
                string installer = Path.GetDirectoryName(Path.GetFullPath(telveRixInfoFilePath));
                // From Installer only TelveRixInfo is unpacked, not the exe or bin; Applications
                // is unpacked beside it.
                Assert.False(File.Exists(Path.Combine(installer, "TelveRix.exe")));
                Assert.False(Directory.Exists(Path.Combine(installer, "bin")));
                Assert.True(File.Exists(Path.Combine(installer, "..", "Applications", "app.txt")));
            }
            finally
            {
                Directory.Delete(tempDir, true);
                // Also removes the fixed work folder in the temp path.
                DixDirectory.Delete(Path.Combine(Path.GetTempPath(), "DixUpdateBuilder"));
            }
        }

        [Fact]
        public void UpdateArchiveWithoutSigningKeyFails()
        {
            // With no key file named, creating the archive with true as third argument must fail.
            Environment.SetEnvironmentVariable(DixSignTool.KeyFileVariable, null);
            string update = Path.Combine(root, "Update." + DixUpdateInstallationZipFile.DixUpdateExtension);

            ApplicationException e = Assert.Throws<ApplicationException>(() => new DixUpdateInstallationZipFile().CreateArchive(update, MakeSfxFiles(), true));
            // The failure is reported as an ApplicationException with this exact message.
            Assert.Equal("Error signing the Archive.", e.Message);
            // the failed CreateArchive leaves its fixed work folder behind
            DixDirectory.Delete(Path.Combine(Path.GetTempPath(), "DixUpdateBuilder"));
        }
    }
}

/*
 * Tests for assorted library helpers: file-set hashing, ring buffers, the byte buffer, plain and
 * DES-encrypted resource files, typed reads from name/value XML, filename filtering, change
 * logging, application redirection, registry access and file associations. xUnit builds a new
 * instance for each test, so every test gets its own temporary folder, created in the constructor
 * and deleted in Dispose. Registry and redirection tests use GUID-suffixed names, and the registry
 * tests delete their keys in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using TordeRio.Dix.Buffer;
using TordeRio.Dix.Cryptography;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.Buffer;
using Xunit;

namespace TelveRix.Tests
{
    public class LibraryTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "LibraryTests" + Guid.NewGuid().ToString("N"));

        public LibraryTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
            // without MONO_IOMAP the resource file's directory "\" stays part of the file name
            foreach (string f in Directory.GetFiles(Path.GetTempPath()))
            {
                // This matches names such as "LibraryTests<guid>\pack.resources" lying directly in
                // the temp folder.
                if (Path.GetFileName(f).StartsWith(Path.GetFileName(dir) + "\\"))
                {
                    File.Delete(f);
                }
            }
        }

        /// <summary>
        /// Missing parent folders are created first, so nested paths such as "set/sub/b.txt" work;
        /// the full path is returned.
        /// </summary>
        private string Write(string relativePath, string text)
        {
            string file = Path.Combine(dir, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void HashOfFileSetIsStableAndFollowsContentAndNames()
        {
            string a = Write("set/a.txt", "alpha");
            string b = Write("set/sub/b.txt", "beta");
            string root = Path.Combine(dir, "set");
            TordeRio.Dix.HashValue.HashValue hash = new TordeRio.Dix.HashValue.HashValue();

            string h1 = hash.CalculateHashValueOfFiles(new List<string> { a, b }, root);
            // Listing the same files in reverse order gives the same hash.
            Assert.Equal(h1, hash.CalculateHashValueOfFiles(new List<string> { b, a }, root));
            // The hash of a single file equals the Base64 of the MD5 of its bytes.
            Assert.Equal(Convert.ToBase64String(System.Security.Cryptography.MD5.Create().ComputeHash(File.ReadAllBytes(a))), hash.CalculateHashValueOfFile(a));

            // Renaming b.txt to c.txt keeps the content but changes the hash, so relative names
            // take part in it.
            File.Move(b, Path.Combine(dir, "set/sub/c.txt"));
            Assert.NotEqual(h1, hash.CalculateHashValueOfFiles(new List<string> { a, Path.Combine(dir, "set/sub/c.txt") }, root));
            File.WriteAllText(a, "alpha2");
            // b.Replace yields the renamed c.txt path; now a's content has changed as well.
            Assert.NotEqual(h1, hash.CalculateHashValueOfFiles(new List<string> { a, b.Replace("b.txt", "c.txt") }, root));
        }

        [Fact]
        public void RingBufferWrapsAroundAndKeepsTimeStamps()
        {
            RingBuffer<int> ring = new RingBuffer<int>();
            ring.SetLength(4);
            uint stamp = 0;
            for (int v = 10; v < 16; v++)
            {
                ring.Add(v, ref stamp);
            }

            // Per the assertions, value v gets stamp v-10, so stamps 0 to 5 cover values 10 to 15.
            // The ref variable ends holding the last stamp given out.
            Assert.Equal(5u, stamp);
            // With length 4, only the last four values (12 to 15) survive, and index 0 is the
            // oldest of them.
            Assert.Equal(12, ring[0]);
            Assert.Equal(15, ring[3]);
            // GetValues takes a stamp range; (3, 9) yields stamps 3 to 5, that is 13, 14 and 15.
            Assert.Equal(new List<int> { 13, 14, 15 }, ring.GetValues(3, 9));
            // (0, 3) includes both ends, but stamps 0 and 1 are gone, leaving stamps 2 and 3, that
            // is 12 and 13.
            Assert.Equal(new List<int> { 12, 13 }, ring.GetValues(0, 3));
            // stamps 0 and 1 were overwritten
            Assert.Empty(ring.GetValues(0, 1));
            // No value has a stamp above 5.
            Assert.Empty(ring.GetValues(6, 8));

            // a new length empties the buffer that held values
            RingBufferBase<int> values = new RingBufferBase<int>(2);
            values.Add(1);
            values.Add(2);
            values.SetLength(3);
            values.Add(7);
            Assert.Equal(1, values.Count);
            Assert.Equal(7, values[0]);
        }

        [Fact]
        public void ByteBufferGrowsShiftsAndStopsAtItsCap()
        {
            ByteBuffer buffer = new ByteBuffer();
            byte[] block = new byte[3000];
            block[0] = 1;
            block[2999] = 2;
            Assert.True(buffer.AddBytes(block));
            Assert.True(buffer.AddBytes(block));
            Assert.True(buffer.AddWords(0x0403));
            // Two 3000-byte blocks plus one word, stored as two bytes: 3000 + 3000 + 2 = 6002.
            Assert.Equal(6002, buffer.Count);

            // Removing 2999 bytes shifts everything left. The old index 2999 (value 2) becomes
            // index 0, and the old index 3000 (value 1) becomes index 1.
            buffer.RemoveBytesAtFront(2999);
            Assert.Equal(2, buffer[0]);
            Assert.Equal(1, buffer[1]);
            // Old index 6001 is now 3002 and holds 4, so the word 0x0403 was stored low byte
            // first.
            Assert.Equal(4, buffer[3002]);

            buffer.MaxBufferLength = 16384;
            // Adding 10000 bytes to 3003 is refused even though the sum stays under 16384.
            Assert.False(buffer.AddBytes(new byte[10000]));
            Assert.False(buffer.AddByte(7));
            Assert.True(buffer.GetMemoryAllocationOverflowError());
            // The refused adds set the overflow flag and leave Count at 3003.
            Assert.Equal(3003, buffer.Count);
        }

        [Fact]
        public void ResourceFilePacksAndUnpacksFolder()
        {
            Write("src/a.txt", "A");
            Write("src/sub/b.bin", "BB");
            // the folder without a trailing separator: the names are still stored relative to it
            string source = Path.Combine(dir, "src");

            // Writing and reading use separate instances, so the read goes through the file on
            // disk.
            new DixResourceFile(Path.Combine(dir, "pack.resources")).FillFromDirectory(source);

            DixResourceFile packed = new DixResourceFile(Path.Combine(dir, "pack.resources"));
            Assert.Equal(2, packed.Count);
            // A trailing separator is needed because the next line appends "a.txt" by plain
            // concatenation.
            string target = Path.Combine(dir, "out") + Path.DirectorySeparatorChar;
            packed.ExtractAllResources(target);
            Assert.Equal("A", File.ReadAllText(target + "a.txt"));
            // The sub folder is recreated from the relative name stored for b.bin.
            Assert.Equal("BB", File.ReadAllText(Path.Combine(target, "sub", "b.bin")));
        }

        [Fact]
        public void EncryptedResourceFileNeedsItsKey()
        {
            Write("src/a.txt", "secret");
            Write("src/empty.bin", "");
            // This time the folder path carries a trailing separator, unlike the plain resource
            // test.
            string source = Path.Combine(dir, "src") + Path.DirectorySeparatorChar;
            byte[] keys = { 68, 23, 94, 122, 125, 1, 122, 73, 92, 14, 97, 62, 58, 45, 44, 40 };
            DixEncryptedResourceFile file = new DixEncryptedResourceFile(Path.Combine(dir, "enc.resources"));
            DixCrypt des = new DixCryptDES();
            des.LoadMyKeysFromByteArray(keys);
            // The encryptor is attached before FillFromDirectory, so entries are encrypted as they
            // are written.
            file.UseEncryptor(des);
            file.FillFromDirectory(source);

            // The reader needs its own DES instance loaded with the same key bytes to decrypt.
            DixEncryptedResourceFile reader = new DixEncryptedResourceFile(Path.Combine(dir, "enc.resources"));
            DixCrypt des2 = new DixCryptDES();
            des2.LoadMyKeysFromByteArray(keys);
            reader.UseEncryptor(des2);
            Assert.Equal("secret", System.Text.Encoding.UTF8.GetString(reader.GetByteArray("a.txt")));
            // An empty file round-trips as an empty array.
            Assert.Empty(reader.GetByteArray("empty.bin"));

            // A plain resource file returns the stored bytes without decrypting them, and they
            // must differ from the text.
            byte[] stored = new DixResourceFile(Path.Combine(dir, "enc.resources")).GetByteArray("a.txt");
            Assert.NotEqual("secret", System.Text.Encoding.UTF8.GetString(stored));
        }

        [Fact]
        public void NameValueXmlReadsTypedValues()
        {
            string file = Write("config.xml", "<Config><Port>8080</Port><Factor>2.5</Factor><On>true</On><Sub><Name>x</Name></Sub></Config>");
            NameValueXml xml = new NameValueXml(file);
            int port = 0;
            double factor = 0;
            bool on = false;
            string name = null;
            // Each getter reports whether the name was found and writes the parsed value into its
            // ref argument.
            Assert.True(xml.GetIntValue("Port", ref port));
            Assert.True(xml.GetDoubleValue("Factor", ref factor));
            Assert.True(xml.GetBoolValue("On", ref on));
            // GetNameValueNode gives a node for a nested element, which has the same getters.
            Assert.True(xml.GetNameValueNode("Sub").GetStringValue("Name", ref name));
            Assert.Equal(8080, port);
            Assert.Equal(2.5, factor);
            Assert.True(on);
            Assert.Equal("x", name);
            Assert.False(xml.GetIntValue("Missing", ref port));
            // A missing node comes back as null rather than as an empty node.
            Assert.Null(xml.GetNameValueNode("Missing"));
        }

        [Fact]
        public void FilenameFilterWildcardsAndExclusionWins()
        {
            FilenameFilter filter = new FilenameFilter();
            // With no include filter, every name matches.
            Assert.True(filter.IsMatch("anything"));
            filter.AddIncludeFilter("*.TXT");
            filter.AddIncludeFilter("data??.bin");
            filter.AddExcludeFilter("temp*");
            // The include "*.TXT" matches "readme.txt", so matching ignores case.
            Assert.True(filter.IsMatch("readme.txt"));
            Assert.True(filter.IsMatch("data01.bin"));
            // "?" stands for exactly one character, so "data1.bin" misses "data??.bin".
            Assert.False(filter.IsMatch("data1.bin"));
            // "temp.txt" fits "*.TXT", but the exclusion wins.
            Assert.False(filter.IsMatch("temp.txt"));
            // A pattern must cover the whole name, so the trailing ".bak" breaks the match.
            Assert.False(filter.IsMatch("readme.txt.bak"));
        }

        [Fact]
        public void InfoChangedLoggerReportsOnlyChanges()
        {
            InfoChangedLogger logger = new InfoChangedLogger("Test");
            Assert.True(logger.LogChanges("Port", "80"));
            // Repeating the same value for a name reports no change.
            Assert.False(logger.LogChanges("Port", "80"));
            Assert.True(logger.LogChanges("Port", "8080"));
        }

        [Fact]
        public void ApplicationRedirectorRedirectsOnlyKnownNames()
        {
            // The name is unique, so an entry left by an earlier run cannot affect the result.
            string from = "LibraryTests" + Guid.NewGuid().ToString("N") + ".exe";
            TordeRio.Dix.DixApplications.ApplicationRedirector.SetApplicationRedirection(from, "Target.exe");
            Assert.Equal("Target.exe", TordeRio.Dix.DixApplications.ApplicationRedirector.GetApplicationRedirection(from));
            // A name without a redirection comes back unchanged.
            Assert.Equal("Other.exe", TordeRio.Dix.DixApplications.ApplicationRedirector.GetApplicationRedirection("Other.exe"));
        }

        [Fact]
        public void RegToolWritesAndReadsByValuePath()
        {
            string key = @"Software\TelveRixRegToolTest" + Guid.NewGuid().ToString("N");
            string path = @"HKEY_CURRENT_USER\" + key;
            try
            {
                // The last path segment is the value name, and everything before it is the hive
                // and key.
                RegTool.SetValue(path + @"\Count", 42);
                // The int 42 is read back as the string "42" by the one-argument overload.
                Assert.Equal("42", RegTool.GetValue(path + @"\Count"));
                Assert.Equal(42, RegTool.GetValue(path + @"\Count", 0));
                Assert.Equal("none", RegTool.GetValue(path + @"\Missing", "none"));
                // A path without a backslash gives the default rather than throwing.
                Assert.Equal("none", RegTool.GetValue("NoBackslash", "none"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }

        [Fact]
        public void FileAssociationIsWrittenAndRebuilt()
        {
            string ext = ".trx" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // For example, ".trxab12cd34" gives the type key "trxab12cd34DixFile".
            string fileType = ext.Substring(1) + "DixFile";
            try
            {
                // The association is first created with a leading dot, then again without one;
                // both must reach the same keys.
                FileAssociation.CreateFileAssociation(ext, "Old", "/opt/old.exe", "Open", "old.ico");
                // A stale verb is planted under the type key to check that the second call
                // rebuilds it.
                Registry.ClassesRoot.CreateSubKey(fileType + @"\Shell\Stale");
                FileAssociation.CreateFileAssociation(ext.Substring(1), "TelveRix file", "/opt/app.exe", "Open with app", "app.ico");

                Assert.Equal(fileType, Registry.ClassesRoot.OpenSubKey(ext).GetValue(""));
                RegistryKey type = Registry.ClassesRoot.OpenSubKey(fileType);
                Assert.Equal("TelveRix file", type.GetValue(""));
                Assert.Equal(fileType + "Action", type.OpenSubKey("Shell").GetValue(""));
                // The command is the quoted executable, two spaces, then the quoted "%1".
                Assert.Equal("\"/opt/app.exe\"  \"%1\"", type.OpenSubKey(@"Shell\" + fileType + @"Action\Command").GetValue(""));
                Assert.Equal("app.ico", type.OpenSubKey("DefaultIcon").GetValue(""));
                // The planted Stale verb is gone after the rebuild.
                Assert.Null(type.OpenSubKey(@"Shell\Stale"));
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree(ext, false);
                Registry.ClassesRoot.DeleteSubKeyTree(fileType, false);
            }
        }
    }
}

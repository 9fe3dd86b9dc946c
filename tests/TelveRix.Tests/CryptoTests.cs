/*
 * Tests the symmetric DixCrypt classes, the ways they get keys (caller bytes, a key directory, a
 * key store, key XML), the password-based AES helper, the connection-string helper and DSA signing
 * of XML. Each test instance works in its own temp folder. The key directory, key store and dongle
 * settings are static on DixCrypt and outlive the instance, so Dispose resets the directory and
 * store. Keys come from a seeded Random, so one seed always gives the same 48 bytes and different
 * seeds give different keys.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Linq;
using TordeRio.Dix.Cryptography;
using TordeRio.Dix.Cryptography.DsaSignature;
using TordeRio.Dix.Interfaces.License;
using Xunit;

namespace TelveRix.Tests
{
    public class CryptoTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own folder; the "N"
        /// format gives the GUID without dashes.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "CryptoTests" + Guid.NewGuid().ToString("N"));

        public CryptoTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Put the static key directory and key store back, so a later test does not find this
            // test's keys through them.
            DixCrypt.SetKeyDirectory("");
            DixCrypt.SetKeyStore(null);
            Directory.Delete(dir, true);
            // without MONO_IOMAP the key directory's trailing "\" stays part of the file name
            foreach (string f in Directory.GetFiles(Path.GetTempPath()))
            {
                // Matches names such as the folder name followed by "\DixCryptTripleDES.keys",
                // which land directly in the temp folder when the backslash is not mapped to a
                // separator.
                if (Path.GetFileName(f).StartsWith(Path.GetFileName(dir) + "\\"))
                {
                    File.Delete(f);
                }
            }
        }

        /// <summary>
        /// Any name that is not listed falls to the default branch, so the "RijndaelManaged" theory
        /// case depends on it.
        /// </summary>
        private static DixCrypt Create(string algorithm)
        {
            switch (algorithm)
            {
                case "DES": return new DixCryptDES();
                case "RC2": return new DixCryptRC2();
                case "TripleDES": return new DixCryptTripleDES();
                default: return new DixCryptRijndaelManaged();
            }
        }

        /// <summary>
        /// 48 bytes: KeyXmlPicksAlgorithmAndKeys shows that Rijndael takes bytes 0..31 as the key
        /// and 32..47 as the IV from this layout.
        /// </summary>
        private static byte[] Keys(int seed)
        {
            byte[] keys = new byte[48];
            new Random(seed).NextBytes(keys);
            return keys;
        }

        [Theory]
        [InlineData("DES")]
        [InlineData("RC2")]
        [InlineData("TripleDES")]
        [InlineData("RijndaelManaged")]
        public void RoundTripWithCallersKeyAndWrongKeyFails(string algorithm)
        {
            DixCrypt crypt = Create(algorithm);
            // Ties the name the test chose to the class Create built, so a wrong mapping fails
            // here and not in a later assertion.
            Assert.Equal(algorithm, crypt.AlgorithmName);
            crypt.LoadMyKeysFromByteArray(Keys(1));
            // The non-ASCII character checks that the text survives the encoding to bytes and
            // back.
            string encrypted = crypt.Encrypt("Prüfstand 42");
            Assert.NotEqual("Prüfstand 42", encrypted);
            Assert.Equal("Prüfstand 42", crypt.Decrypt(encrypted));

            // Bytes near 255 and a length that is not a multiple of a block check the byte-array
            // path and padding.
            byte[] data = { 0, 1, 2, 3, 250, 251, 252, 253, 254, 255, 9 };
            Assert.Equal(data, crypt.Decrypt(crypt.Encrypt(data)));
            // Empty input must round-trip as well and must not throw.
            Assert.Equal("", crypt.Decrypt(crypt.Encrypt("")));

            // Loading new keys replaces the old ones on the same instance; ThrowsAny also accepts
            // subclasses of CryptographicException.
            crypt.LoadMyKeysFromByteArray(Keys(2));
            Assert.ThrowsAny<CryptographicException>(() => crypt.Decrypt(encrypted));
        }

        [Fact]
        public void FilesAndCompressedFilesWithKeyFileFromKeyDirectory()
        {
            // From here on, instances that were not given keys by the caller read "<class
            // name>.keys" from this directory.
            DixCrypt.SetKeyDirectory(dir);
            File.WriteAllBytes(DixCrypt.GetKeyDirectory() + "DixCryptTripleDES.keys", Keys(3));
            DixCrypt crypt = new DixCryptTripleDES();

            string file = Path.Combine(dir, "data.txt");
            // 5003 bytes of mostly one character, chosen to compress very well.
            File.WriteAllText(file, new string('x', 5000) + "end");
            // With no target name the encrypted file goes next to the source with ".enc" as its
            // extension: data.txt becomes data.enc.
            string encFile = crypt.EncryptFile(file);
            Assert.Equal(Path.Combine(dir, "data.enc"), encFile);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(crypt.DecryptFile(encFile)));

            string packed = Path.Combine(dir, "data.gz.enc");
            crypt.CompressAndEncryptFile(file, packed);
            // Encrypted bytes hardly compress, so a result under 1000 bytes from 5003 shows that
            // compression ran before encryption.
            Assert.True(new FileInfo(packed).Length < 1000);
            crypt.DecryptAndDecompressFile(packed, Path.Combine(dir, "data.out"));
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(dir, "data.out")));

            // a key from the caller (SetUseMyKeys) overrides the key directory
            DixCrypt other = new DixCryptTripleDES();
            // Seed 4 gives keys other than the seed-3 key file, so a failure here shows the
            // caller's keys were used in place of the directory's.
            other.LoadMyKeysFromByteArray(Keys(4));
            Assert.ThrowsAny<CryptographicException>(() => other.DecryptFile(encFile));
        }

        /// <summary>
        /// Key store that remembers the last name asked for and only answers for "Mine.keys"; any
        /// other name gets null.
        /// </summary>
        private class KeyStore : IKeyStore
        {
            public string AskedFor;

            public void GetKeys(string name, out byte[] keyThenIv)
            {
                AskedFor = name;
                keyThenIv = name == "Mine.keys" ? Keys(5) : null;
            }
        }

        [Fact]
        public void KeysFromKeyStoreByKeyFileName()
        {
            KeyStore store = new KeyStore();
            DixCrypt.SetKeyStore(store);
            // No keys are loaded, so the instance must ask the static store.
            DixCrypt crypt = new DixCryptRC2();
            // The store is asked for this name and not for the default one.
            crypt.SetKeyFileName("Mine.keys");
            Assert.Equal("abc", crypt.Decrypt(crypt.Encrypt("abc")));
            Assert.Equal("Mine.keys", store.AskedFor);

            // With no key file name set, the default "<class name>.keys" is asked for; the store
            // returns null and Encrypt throws a plain Exception (Assert.Throws wants that exact
            // type).
            Assert.Throws<Exception>(() => new DixCryptRC2().Encrypt("abc"));
            Assert.Equal("DixCryptRC2.keys", store.AskedFor);
        }

        /// <summary>
        /// Dongle crypt that hands XML back unchanged, so the key XML below can be written in plain
        /// text; its mnemonic "U" is the same value the XML carries in Mode.
        /// </summary>
        private class PlainDongle : IDixDongleCrypt
        {
            public XElement Encrypt(XElement value) { return value; }
            public XElement Decrypt(XElement value) { return value; }
            public string DongleMnemonic { get { return "U"; } }
        }

        [Fact]
        public void KeyXmlPicksAlgorithmAndKeys()
        {
            DixCrypt.SetDongleCrypt(new PlainDongle());
            byte[] keys = Keys(6);
            DixCrypt reference = new DixCryptRijndaelManaged();
            reference.LoadMyKeysFromByteArray(keys);
            // Key holds bytes 0..31 and IV bytes 32..47 of the same 48 bytes the reference got as
            // a byte array, so decrypting the reference's output proves both paths load the same
            // key.
            XElement xml = new XElement("DixKey", new XAttribute("No", "1"), new XElement("Mode", "U"),
                new XElement("Info",
                    new XElement("Algorithm", "RijndaelManaged"),
                    new XElement("IV", Convert.ToBase64String(keys, 32, 16)),
                    new XElement("Key", Convert.ToBase64String(keys, 0, 32))));
            string keyFile = Path.Combine(dir, "key.xml");
            xml.Save(keyFile);

            DixCrypt crypt = DixCrypt.CreateFromKeyFile(keyFile);
            Assert.Equal("RijndaelManaged", crypt.AlgorithmName);
            Assert.Equal("abc", crypt.Decrypt(reference.Encrypt("abc")));

            // An algorithm name with no DixCrypt class is rejected with a plain Exception.
            xml.Element("Info").Element("Algorithm").Value = "Blowfish";
            Assert.Throws<Exception>(() => DixCrypt.CreateFromKeyXml(xml.ToString()));
        }

        [Fact]
        public void AesWithPassword()
        {
            DixCryptoAlgorithmAes256CbcManaged aes = new DixCryptoAlgorithmAes256CbcManaged();
            // Password and salt are passed per call; the instance keeps no key between calls.
            string encrypted = aes.Encrypt("geheim", "password", "salt");
            Assert.Equal("geheim", aes.Decrypt(encrypted, "password", "salt"));
            // A salt that differs in one character must give other ciphertext.
            Assert.NotEqual(encrypted, aes.Encrypt("geheim", "password", "salz"));
            Assert.ThrowsAny<CryptographicException>(() => aes.Decrypt(encrypted, "passwort", "salt"));
            // "salt" and "salz" are accepted while the 11-character salt throws, so the salt
            // length is limited.
            Assert.Throws<Exception>(() => aes.Encrypt("geheim", "password", "longer salt"));
        }

        [Fact]
        public void CryptoStringRoundTrip()
        {
            // No key is given here; the helper gets its key on its own.
            string encrypted = DixCryptoString.Encrypt("Server=db;User=x");
            Assert.NotEqual("Server=db;User=x", encrypted);
            Assert.Equal("Server=db;User=x", DixCryptoString.Decrypt(encrypted));
        }

        [Fact]
        public void DsaSignThenVerifyAndTamperedFails()
        {
            DixDsaSignature signature = new DixDsaSignature();
            // The DSA methods join paths by concatenation, so the folder needs its trailing
            // separator.
            string keyDir = dir + Path.DirectorySeparatorChar;
            // Writes private.dsa.cs.key and public.dsa.cs.key into keyDir, the names the signing
            // and verifying calls below read.
            signature.CreateDsaKeys(keyDir);

            XElement doc = new XElement("Configuration", new XElement("Value", "1"), new XElement("Name", "Test"));
            // Signs the element in place; saving and loading it back checks that the signature
            // survives serialization.
            signature.SignDSAXml(doc, keyDir + "private.dsa.cs.key");
            string file = keyDir + "signed.xml";
            signature.SaveXmlToFile(file, doc);

            XElement loaded = XElement.Load(file);
            Assert.True(signature.VerifyDSAXml(loaded, keyDir + "public.dsa.cs.key"));

            // A changed value must fail verification with false and not with an exception, as must
            // an element that was never signed.
            loaded.Element("Value").Value = "2";
            Assert.False(signature.VerifyDSAXml(loaded, keyDir + "public.dsa.cs.key"));
            Assert.False(signature.VerifyDSAXml(new XElement("Configuration"), keyDir + "public.dsa.cs.key"));
        }
    }
}

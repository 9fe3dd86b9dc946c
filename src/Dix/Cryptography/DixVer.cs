/*
 * Wraps a .NET symmetric cipher in a SymmetricAlgorithm subclass whose parameterless
 * CreateEncryptor and CreateDecryptor choose their key and IV from one of several sources at call
 * time, and adds tooling to generate and export those keys. Each derived class sets the cipher,
 * the key and IV array sizes and a default key file name, and the base class needs these set
 * before any call. The key directory and key store are static, so setting them affects every
 * instance in the process, while the choice to use in-memory keys belongs to each instance. Key
 * material is stored everywhere as the key bytes immediately followed by the IV bytes.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.License;
using System.Collections.Generic;

namespace TordeRio.Dix.Cryptography
{
    [ComVisibleAttribute(false)]
    public class DixCryptoAlgorithm : System.Security.Cryptography.SymmetricAlgorithm
    {
        /// <summary>
        /// Shared by all instances. Empty means no key file, so GetKeys falls back to MyKey/MyIV
        /// unless a key store is set. SetKeyDirectory keeps a trailing backslash on any non-empty
        /// value so the file name can be appended directly.
        /// </summary>
        private static string KeyDirectory = "";
        /// <summary>
        /// Shared by all instances. When non-null it takes priority over the key directory for
        /// every instance that has not called SetUseMyKeys(true).
        /// </summary>
        private static IKeyStore KeyStore = null;
        /// <summary>
        /// When true, GetKeys returns MyKey/MyIV for this instance whatever the key store or key
        /// directory holds.
        /// </summary>
        private bool UseMyKeys = false;

        /// <summary>
        /// Available algorithms Name="RijndaelManaged" Name="DES"  Name="TripleDES" Name="RC2"
        /// </summary>
        public string Name = "";

        /// <summary>
        /// Keyfile itself os NOT included in the distribution!
        /// </summary>
        public string KeyFileName = "DixCrypt.keys";

        /// <summary>
        /// note: It is a hardcoded situation that the two keys byte arrays are always distributed together
        /// </summary>
        protected System.Security.Cryptography.SymmetricAlgorithm Algorithm; // this is set by derived classes
        /// <summary>
        /// Allocated by the derived Init with the cipher's key length. The load and set methods
        /// copy into this array rather than replacing it, so its length fixes how many key bytes
        /// are read from any key data.
        /// </summary>
        protected byte[] MyKey;
        /// <summary>
        /// Allocated by the derived Init with the cipher's IV length. The IV is read from key data
        /// starting right after the MyKey.Length key bytes.
        /// </summary>
        protected byte[] MyIV;


        /// <summary>
        /// Leaves Algorithm, MyKey and MyIV null, so only the derived constructors make the object
        /// usable.
        /// </summary>
        public DixCryptoAlgorithm()
        {
        }

        //---------------------------
        // override methods goes here
        //---------------------------

        public override System.Security.Cryptography.ICryptoTransform CreateDecryptor()
        {
            // Resolves the key and IV through GetKeys on every call, so the decryptor follows the
            // current key source settings. The Key and IV properties of this SymmetricAlgorithm
            // object are not consulted.
            byte[] Key;
            byte[] IV;
            GetKeys(out Key, out IV);
            return Algorithm.CreateDecryptor(Key, IV);
        }

        public override System.Security.Cryptography.ICryptoTransform CreateEncryptor()
        {
            // Uses the same resolution as CreateDecryptor, so an encryptor and a decryptor created
            // under the same key source settings get matching key and IV.
            byte[] Key;
            byte[] IV;
            GetKeys(out Key, out IV);
            return Algorithm.CreateEncryptor(Key, IV);
        }

        public override System.Security.Cryptography.ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
        {
            // Bypasses GetKeys and hands the caller's key and IV straight to the wrapped cipher.
            return this.Algorithm.CreateDecryptor(rgbKey, rgbIV);
        }

        public override System.Security.Cryptography.ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
        {
            return this.Algorithm.CreateEncryptor(rgbKey, rgbIV);
        }

        public override void GenerateIV()
        {
            // Changes only the wrapped cipher's IV. GetKeys does not read it, so the parameterless
            // Create methods are unaffected until GenerateKeys copies it into MyIV.
            this.Algorithm.GenerateIV();
        }

        public override void GenerateKey()
        {
            // Changes only the wrapped cipher's key, which GenerateKeys later reads back from
            // Algorithm.Key.
            this.Algorithm.GenerateKey();
        }

        /// <summary>
        /// Splits the store's blob for KeyFileName: with RijndaelManaged sizes, bytes 0–31 become
        /// the key and bytes 32–47 the IV. Bytes past that are ignored, and a blob shorter than
        /// MyKey.Length + MyIV.Length makes Array.Copy throw.
        /// </summary>
        private void GetKeysFromKeyStore(out byte[] Key, out byte[] IV)
        {
            byte[] data;
            KeyStore.GetKeys(KeyFileName, out data);
            // An empty result becomes an exception naming the key file, so callers never receive
            // an empty key.
            if (data == null || data.Length == 0) // none available, this happens if the xml keyfile doesn't exist
                throw new Exception(string.Format("Cannot get Key:{0} from KeyStore!", KeyFileName));
            Key = new byte[MyKey.Length];
            IV = new byte[MyIV.Length];
            Array.Copy(data, 0, Key, 0, Key.Length);
            Array.Copy(data, Key.Length, IV, 0, IV.Length);
        }

        /// <summary>
        /// The keys are provided in one of several ways:
        /// 
        /// #1) MyKeys, when SetUseMyKeys(true) has been called
        /// 
        /// #2) External KeyStore set by SetKeyStore()
        /// 
        /// #3) MyKeys, when no key directory has been set
        /// 
        /// #4) The binary key file KeyFileName in the directory set by SetKeyDirectory()
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="IV"></param>
        private void GetKeys(out byte[] Key, out byte[] IV)
        {
            if (this.UseMyKeys)
            {
                // Returns references to the instance's own arrays, not copies.
                Key = this.MyKey;
                IV = this.MyIV;
            }
            else if (KeyStore != null)
            {
                GetKeysFromKeyStore(out Key, out IV);
            }
            else if (KeyDirectory == "")
            {
                // With no store and no directory, every instance uses its in-memory MyKey/MyIV,
                // the same as when the per-instance flag is set.
                Key = this.MyKey;
                IV = this.MyIV;
            }
            else
            {
                // The whole file is read on each call. Example: after SetKeyDirectory("C:\\keys")
                // a DES instance reads C:\keys\DixCryptDES.keys, bytes 0–7 become the key and 8–15
                // the IV, and a file shorter than 16 bytes makes Array.Copy throw.
                byte[] data = Dix.Tools.DixFile.GetAsBytes(KeyDirectory + KeyFileName);
                Key = new byte[MyKey.Length];
                IV = new byte[MyIV.Length];
                Array.Copy(data, 0, Key, 0, Key.Length);
                Array.Copy(data, Key.Length, IV, 0, IV.Length);
            }
        }

        /// <summary>
        /// Copies the file's first MyKey.Length bytes into MyKey and the next MyIV.Length bytes
        /// into MyIV, the layout GenerateKeys writes to its .keys file. This fills only the
        /// in-memory keys, which GetKeys uses only when UseMyKeys is set or when neither a store
        /// nor a directory applies.
        /// </summary>
        public void LoadMyKeysFromFile(string path)
        {
            byte[] data = Dix.Tools.DixFile.GetAsBytes(path);
            Array.Copy(data, 0, MyKey, 0, MyKey.Length);
            Array.Copy(data, MyKey.Length, MyIV, 0, MyIV.Length);
        }

        /// <summary>
        /// Uses the same split as LoadMyKeysFromFile, but from the caller's buffer, which must hold
        /// at least MyKey.Length + MyIV.Length bytes or Array.Copy throws.
        /// </summary>
        public void LoadMyKeysFromByteArray(byte[] keydata)
        {
            Array.Copy(keydata, 0, MyKey, 0, MyKey.Length);
            Array.Copy(keydata, MyKey.Length, MyIV, 0, MyIV.Length);
        }

        /// <summary>
        /// Resolve from context directory. Should be the same as the executing directory normally
        /// </summary>
        /// <param name="dir"></param>
        public static void SetKeyDirectory(string dir)
        {
            KeyDirectory = dir;
            if (KeyDirectory.Length == 0) // Equals MyKeys
                return;
            // Example: "C:\\keys" becomes "C:\\keys\\", and a value already ending in a backslash
            // is kept as is.
            if (!KeyDirectory.EndsWith("\\"))
                KeyDirectory = KeyDirectory + "\\";
        }

        /// <summary>
        /// Handle keys hot from a callback provided by the daemon
        /// </summary>
        /// <param name="keyStore"></param>
        public static void SetKeyStore(IKeyStore keyStore)
        {
            // Passing null clears the store, so GetKeys falls back to the directory or the
            // in-memory keys.
            KeyStore = keyStore;
        }

        public static string GetKeyDirectory()
        {
            return KeyDirectory;
        }

        /// <summary>
        /// Writes every output file into the fixed directory c:\temp\, which must exist for the
        /// writers to succeed. Returns that directory, not the XML file path that the other
        /// overload returns.
        /// </summary>
        public string GenerateKeys(bool createNewKeys, string keyNo)
        {
            string directory = @"c:\temp\";
            GenerateKeys(createNewKeys, directory, keyNo);
            return directory;
        }

        /// <summary>
        /// Builds the name by replacing the extension: "C:\\out\\DixCryptDES.keys" with keyNo "7"
        /// and mnemonic "U" gives "C:\\out\\DixCryptDES.7.U.xml", and an empty keyNo gives
        /// "C:\\out\\DixCryptDES.U.xml".
        /// </summary>
        private string GetKeyXmlFileName(string fileName, string keyNo, string mnemonic)
        {
            string str = keyNo + "." + mnemonic + ".xml";
            if (keyNo.Length == 0)
                str = mnemonic + ".xml";

            return System.IO.Path.ChangeExtension(fileName, str);
        }

        /// <summary>
        /// Writes five files for one key pair: a C# initializer text file, the binary .keys file
        /// that GetKeys reads, a .exp notes file, a plain XML file and a dongle-encrypted XML file.
        /// directory is joined without a separator, so it needs a trailing backslash. Returns the
        /// path of the plain XML file.
        /// </summary>
        public string GenerateKeys(bool createNewKeys, string directory, string keyNo)
        {
            byte[] Key;
            byte[] IV;
            if (createNewKeys)
            {
                // New keys are generated on the wrapped cipher and copied into MyKey and MyIV,
                // which changes this instance's in-memory keys. CopyTo throws if the generated
                // arrays are longer than those Init allocated.
                this.Algorithm.GenerateIV();
                this.Algorithm.GenerateKey();
                Key = new byte[this.Algorithm.Key.Length];
                IV = new byte[this.Algorithm.IV.Length];

                this.Algorithm.Key.CopyTo(Key, 0);
                this.Algorithm.IV.CopyTo(IV, 0);
                Key.CopyTo(MyKey, 0);
                IV.CopyTo(MyIV, 0);
            }
            else
            {
                // Without new keys, the current MyKey/MyIV are exported unchanged.
                Key = new byte[MyKey.Length];
                IV = new byte[MyIV.Length];
                MyKey.CopyTo(Key, 0);
                MyIV.CopyTo(IV, 0);
            }

            // Write plain text to prepend to the source file 
            string fileText = directory + System.IO.Path.ChangeExtension(KeyFileName, keyNo + ".txt");
            // KeyFileName "DixCryptDES.keys" with keyNo "7" gives "DixCryptDES.7.txt", and an
            // empty keyNo gives "DixCryptDES.txt".
            System.IO.StreamWriter writer = new System.IO.StreamWriter(fileText);
            writer.Write("MyKey\t\t= new byte[] { ");
            // sep is true only before the first byte, so commas fall only between values: key
            // bytes 10 and 20 produce "MyKey\t\t= new byte[] { 10,20};".
            bool sep = true;
            foreach (byte value in Key)
            {
                if (!sep)
                    writer.Write(",");
                sep = false;
                writer.Write("{0}", value);
            }
            writer.WriteLine("};");
            writer.Write("MyIV\t\t= new byte[] { ");
            sep = true;
            foreach (byte value in IV)
            {
                if (!sep)
                    writer.Write(",");
                sep = false;
                writer.Write("{0}", value);
            }
            writer.WriteLine("};");
            writer.Close();

            // Joins the key and then the IV, the layout that GetKeys and LoadMyKeysFromFile split
            // apart.
            byte[] full_key = new byte[Key.Length + IV.Length];
            System.Array.Copy(Key, 0, full_key, 0, Key.Length);
            System.Array.Copy(IV, 0, full_key, Key.Length, IV.Length);

            // The binary key file
            fileText = directory + System.IO.Path.ChangeExtension(KeyFileName, keyNo + ".keys");
            Dix.Tools.DixFile.SaveToFile(full_key, fileText);

            // A key/iv example file	
            fileText = directory + System.IO.Path.ChangeExtension(KeyFileName, keyNo + ".exp");
            // Writes fixed descriptive lines followed by the Base64 key and IV from MyKey/MyIV,
            // which equal Key and IV here in both branches.
            System.IO.StreamWriter fin = System.IO.File.CreateText(fileText);
            fin.WriteLine("ALGORITHM:");
            fin.WriteLine("UnicodeEncoding.GetBytes(s)");
            fin.WriteLine("Encrypt");
            fin.WriteLine("Store as Base64");
            fin.WriteLine("RijndaelManaged");
            fin.WriteLine("KEY");
            fin.WriteLine(Convert.ToBase64String(this.MyKey));
            fin.WriteLine("IV");
            fin.WriteLine(Convert.ToBase64String(this.MyIV));
            fin.Close();


            //-----------------------------------------------
            // New Xml Key File
            //-----------------------------------------------
            System.Xml.Linq.XElement xmlRoot = new System.Xml.Linq.XElement("DixKey");
            System.Xml.Linq.XAttribute attrCrypt = new System.Xml.Linq.XAttribute("No", keyNo);
            // "U" is both the Mode value and the tag in the file name, and EncryptKeyWithDongle
            // looks for ".U." to derive its output name.
            string keyCryptType = "U";
            xmlRoot.Add(attrCrypt);
            xmlRoot.Add(new System.Xml.Linq.XElement("Mode", keyCryptType));
            System.Xml.Linq.XElement xmlInfo = new System.Xml.Linq.XElement("Info");
            xmlRoot.Add(xmlInfo);
            xmlInfo.Add(new System.Xml.Linq.XElement("Algorithm", this.Name));
            xmlInfo.Add(new System.Xml.Linq.XElement("IV", Convert.ToBase64String(this.MyIV)));
            xmlInfo.Add(new System.Xml.Linq.XElement("Key", Convert.ToBase64String(this.MyKey)));
            string fileName = directory + KeyFileName;
            string savedKeyFileName = GetKeyXmlFileName(fileName, keyNo, keyCryptType);
            xmlRoot.Save(savedKeyFileName);
            //-----------------------------

            //  Create an encrypted dongle xml keyfile (encrypted by dongle) 
            IDixDongleCrypt dongleCrypt = new InternalCrypt();
            string mnemonic = dongleCrypt.DongleMnemonic;
            System.Xml.Linq.XElement xmlCrypt = new System.Xml.Linq.XElement("DixKey");
            System.Xml.Linq.XAttribute attr = new System.Xml.Linq.XAttribute("No", keyNo);
            xmlCrypt.Add(attr);
            xmlCrypt.Add(new System.Xml.Linq.XElement("Mode", mnemonic));
            System.Xml.Linq.XElement xmlInfo2 = new System.Xml.Linq.XElement("Info");
            xmlInfo2.Add(new System.Xml.Linq.XElement("Algorithm", this.Name));
            xmlInfo2.Add(new System.Xml.Linq.XElement("IV", Convert.ToBase64String(this.MyIV)));
            xmlInfo2.Add(new System.Xml.Linq.XElement("Key", Convert.ToBase64String(this.MyKey)));
            System.Xml.Linq.XElement xmlKey = dongleCrypt.Encrypt(xmlInfo2);
            xmlCrypt.Add(xmlKey);
            xmlCrypt.Save(GetKeyXmlFileName(fileName, keyNo, mnemonic));
            // Returns the plain "U" file, not the encrypted one.
            return savedKeyFileName;
        }

        /// <summary>
        /// Disguise keys with dongle password to avoid unauthorized use of the encrytion/decryption bytes oupt of DixCrypt 
        /// All code is moved from various locations and is merge here
        /// We can now handle all operations that has to do with handling keys in plain text (ie xml files)
        /// </summary>   
        public string EncryptKeyWithDongle(string unencryptedXmlKeyFile)
        {

            //-----------------------------------------------
            // Re-encrypt (copy) xml key file
            //-----------------------------------------------
            System.Xml.Linq.XElement xmlKeyRoot1 = System.Xml.Linq.XElement.Load(unencryptedXmlKeyFile);
            // Needs a root No attribute and an Info element with Algorithm, IV and Key children,
            // or .Value throws NullReferenceException. The values are copied as text, so the
            // Base64 strings are neither decoded nor checked.
            string keyNo = xmlKeyRoot1.Attribute("No").Value;
            System.Xml.Linq.XElement xmlKeyInfo = xmlKeyRoot1.Element("Info");
            string info_algorithm = xmlKeyInfo.Element("Algorithm").Value;
            string info_IV = xmlKeyInfo.Element("IV").Value;
            string info_key = xmlKeyInfo.Element("Key").Value;
            string keyCryptType = "U";
            // Uses the static DixCrypt.DongleCrypt, whereas GenerateKeys creates its own
            // InternalCrypt.
            string mnemonic = DixCrypt.DongleCrypt.DongleMnemonic;
            System.Xml.Linq.XElement xmlKeyInfo2 = new System.Xml.Linq.XElement("DixKey");
            System.Xml.Linq.XAttribute attr = new System.Xml.Linq.XAttribute("No", keyNo);
            xmlKeyInfo2.Add(attr);
            xmlKeyInfo2.Add(new System.Xml.Linq.XElement("Mode", mnemonic));
            System.Xml.Linq.XElement xmlInfo2 = new System.Xml.Linq.XElement("Info");
            xmlInfo2.Add(new System.Xml.Linq.XElement("Algorithm", info_algorithm));
            xmlInfo2.Add(new System.Xml.Linq.XElement("IV", info_IV));
            xmlInfo2.Add(new System.Xml.Linq.XElement("Key", info_key));
            System.Xml.Linq.XElement xmlKey = DixCrypt.DongleCrypt.Encrypt(xmlInfo2);
            xmlKeyInfo2.Add(xmlKey);

            // Swaps the ".U." tag for the mnemonic, so "DixCryptDES.7.U.xml" becomes
            // "DixCryptDES.7.<mnemonic>.xml". A name without ".U." comes back unchanged, and the
            // input file itself is then overwritten.
            string mnemonicXmlKeyFile = unencryptedXmlKeyFile.Replace("."+ keyCryptType + ".", "."+ mnemonic + ".");
            xmlKeyInfo2.Save(mnemonicXmlKeyFile);
            return mnemonicXmlKeyFile;
        }

        /// <summary>
        /// Copies into the existing arrays. A longer source throws, and a shorter one leaves the
        /// remaining old bytes in place.
        /// </summary>
        public void SetKeys(byte[] key, byte[] iv)
        {
            key.CopyTo(MyKey,0);
            iv.CopyTo(MyIV,0);
        }

        public void SetKeysFromBase64(string key, string iv)
        {
            // Both strings must be valid Base64, or Convert.FromBase64String throws before
            // anything is copied.
            SetKeys(Convert.FromBase64String(key), Convert.FromBase64String(iv));
        }

        public void SetUseMyKeys(bool useMyKeys)
        {
            // Affects only this instance, while the static store and directory stay set for the
            // others.
            UseMyKeys = useMyKeys;
        }

    }


    /// <summary>
    /// Container for Keyfiles. This could be incorporated as a Xmlelement element that can hadle multiple keyfiles
    /// just as easy as one keyfile.
    /// </summary>

    [ComVisibleAttribute(false)]
    public class DixCryptoAlgorithmRijndaelManaged : DixCryptoAlgorithm
    {
        /// <summary>
        /// Uses a 32-byte key and a 16-byte IV, so key data for this class is 48 bytes.
        /// </summary>
        private void Init()
        {
            this.Name = "RijndaelManaged";
            this.Algorithm = new System.Security.Cryptography.RijndaelManaged();
            this.MyKey = new byte[32];
            this.MyIV = new byte[16];
            this.KeyFileName = "DixCryptRijndaelManaged.keys";
        }

        public DixCryptoAlgorithmRijndaelManaged()
        {
            Init();
        }

        /// <summary>
        /// Init runs first, so the caller's name replaces the default. That name is used for the
        /// key store lookup, the file in the key directory and the generated file names.
        /// </summary>
        public DixCryptoAlgorithmRijndaelManaged(string keyfile)
        {
            Init();
            KeyFileName = keyfile;
        }

    }

    [ComVisibleAttribute(false)]
    public class DixCryptoAlgorithmDES : DixCryptoAlgorithm
    {
        /// <summary>
        /// Uses an 8-byte key and an 8-byte IV, so key data for this class is 16 bytes.
        /// </summary>
        private void Init()
        {
            this.Name = "DES";
            this.Algorithm = new System.Security.Cryptography.DESCryptoServiceProvider();
            this.MyKey = new byte[8];
            this.MyIV = new byte[8];
            this.KeyFileName = "DixCryptDES.keys";
        }

        public DixCryptoAlgorithmDES()
        {
            Init();
        }

        /// <summary>
        /// Overrides the default file name after Init, like the RijndaelManaged constructor.
        /// </summary>
        public DixCryptoAlgorithmDES(string keyfile)
        {
            Init();
            KeyFileName = keyfile;
        }
    }

    [ComVisibleAttribute(false)]
    public class DixCryptoAlgorithmTripleDES : DixCryptoAlgorithm
    {
        /// <summary>
        /// Uses a 24-byte key and an 8-byte IV, so key data for this class is 32 bytes.
        /// </summary>
        private void Init()
        {
            this.Name = "TripleDES";
            this.Algorithm = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
            this.MyKey = new byte[24];
            this.MyIV = new byte[8];
            this.KeyFileName = "DixCryptTripleDES.keys";
        }

        public DixCryptoAlgorithmTripleDES()
        {
            Init();
        }

        public DixCryptoAlgorithmTripleDES(string keyfile)
        {
            Init();
            KeyFileName = keyfile;
        }
    }

    [ComVisibleAttribute(false)]
    public class DixCryptoAlgorithmRC2 : DixCryptoAlgorithm
    {
        /// <summary>
        /// Uses a 16-byte key and an 8-byte IV, so key data for this class is 24 bytes.
        /// </summary>
        private void Init()
        {
            this.Name = "RC2";
            this.Algorithm = new System.Security.Cryptography.RC2CryptoServiceProvider();
            this.MyKey = new byte[16];
            this.MyIV = new byte[8];
            this.KeyFileName = "DixCryptRC2.keys";
        }

        public DixCryptoAlgorithmRC2()
        {
            Init();
        }

        public DixCryptoAlgorithmRC2(string keyfile)
        {
            Init();
            KeyFileName = keyfile;
        }
    }
}

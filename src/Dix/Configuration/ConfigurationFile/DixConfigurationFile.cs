/*
 * Reads a component's configuration for one configuration into a flat dictionary of values.
 * GetConfigurationFileName chooses between the plain .xml and the encrypted .enc file;
 * ReadConfigurationFile decrypts an .enc file and checks its hash against the catalog before
 * parsing. ReadNode flattens nested elements into keys joined by the class separator, and
 * ReadValue turns each leaf into a Font, string array, string list, Size or text. The static
 * Encrypt methods produce a package's .enc files with the same crypt and key file used for
 * reading.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using TordeRio.Dix.Configuration.ConfigurationProperties;
using TordeRio.Dix.Cryptography;
using TordeRio.Dix.Interfaces.Configuration;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.Configuration.ConfigurationFile
{
    /// <summary>
    /// The configuration file of a component for one configuration:
    /// &lt;configuration directory&gt;&lt;component&gt;.&lt;configuration name&gt;.xml, with "_CDS"
    /// before the extension for the CDS system. A configuration package ships the release files
    /// encrypted (.enc) with a catalog of their hashes (&lt;component&gt;.ConfigurationFileCatalog.enc);
    /// with the catalog enabled such a file is read when there is no .xml, and only if the catalog
    /// holds its hash.
    /// </summary>
    class DixConfigurationFile
    {
        /// <summary>
        /// Without the dot, as Path.ChangeExtension accepts it; the check in ReadConfigurationFile
        /// adds the dot itself.
        /// </summary>
        private const string EncryptedExtension = "enc";
        private const string CatalogName = ".ConfigurationFileCatalog";
        private const string KeyFileName = "ConfigurationKey.keys";

        private IDixComponentConfigurationContext context;
        private IDixConfiguration configuration;
        private bool catalogEnabled;

        /// <summary>
        /// catalogEnabled decides whether encrypted files are considered at all; with it false only
        /// the .xml file is ever read.
        /// </summary>
        public DixConfigurationFile(IDixComponentConfigurationContext context, IDixConfiguration configuration, bool catalogEnabled)
        {
            this.context = context;
            this.configuration = configuration;
            this.catalogEnabled = catalogEnabled;
        }

        /// <summary>
        /// Example: component Scanner, configuration Standard and the CDS system give
        /// &lt;configuration directory&gt;\Scanner.Standard_CDS.xml.
        /// </summary>
        public static string GetConfigurationXmlFileName(IDixComponentConfigurationContext context, IDixConfiguration configuration)
        {
            string name = context.ComponentName + "." + configuration.GetConfigurationName();
            if (configuration.ConfigurationSystem == DixConfigurationSystem.CDS)
                name += "_CDS";
            return Path.Combine(context.ConfigurationDirectory, name + ".xml");
        }

        /// <summary>
        /// The file ReadConfigurationFile reads.
        /// </summary>
        public string GetConfigurationFileName(IDixConfiguration configuration)
        {
            string file = GetConfigurationXmlFileName(context, configuration);
            string encryptedFile = Path.ChangeExtension(file, EncryptedExtension);
            // A plain .xml file wins when both exist. If neither exists, the .xml name is
            // returned, and ReadConfigurationFile then returns null.
            if (catalogEnabled && !File.Exists(file) && File.Exists(encryptedFile))
                return encryptedFile;
            return file;
        }

        /// <summary>
        /// Null when the file does not exist. An encrypted file that the catalog does not hold
        /// throws with generateException set, so the caller does not fall back to defaults.
        /// </summary>
        public ConfigurationFileNodeDictionary ReadConfigurationFile(out bool generateException)
        {
            generateException = false;
            string file = GetConfigurationFileName(configuration);
            if (!File.Exists(file))
                return null;

            string text;
            if (Path.GetExtension(file) == "." + EncryptedExtension)
            {
                text = Decrypt(file);
                // The hash is taken from the decrypted text, so the catalog compares content, not
                // the encrypted bytes.
                if (!IsInCatalog(file, text))
                {
                    generateException = true;
                    throw new Exception("Configuration file is not in the configuration file catalog: " + file);
                }
            }
            else
            {
                text = DixFile.GetAsString(file);
            }

            ConfigurationFileNodeDictionary nodes = new ConfigurationFileNodeDictionary();
            // The root element itself adds no key segment; its children start with an empty
            // prefix.
            ReadNode(nodes, "", XElement.Parse(text));
            return nodes;
        }

        private void ReadNode(ConfigurationFileNodeDictionary nodes, string namePrefix, XElement node)
        {
            foreach (XElement element in node.Elements())
            {
                // For example, <DLeft><Width>10</Width></DLeft> becomes key "DLeft/Width" with
                // value "10".
                string key = namePrefix + element.Name.LocalName;
                ConfigurationFileNodeTypes type = GetNodeType(element);
                // Only untyped elements with children are descended into; Font, string[] and
                // StringList elements have children but are read as one value.
                if (type == ConfigurationFileNodeTypes.String && element.HasElements)
                    ReadNode(nodes, key + ConfigurationPropertyDictionary.ClassSeparator, element);
                else
                    nodes[key] = ReadValue(type, element);
            }
        }

        private static ConfigurationFileNodeTypes GetNodeType(XElement element)
        {
            // A missing Type attribute casts to null and falls to the String default.
            switch ((string)element.Attribute("Type"))
            {
                case "Font":
                    return ConfigurationFileNodeTypes.Font;
                case "string[]":
                    return ConfigurationFileNodeTypes.StringArray;
                case "StringList":
                    return ConfigurationFileNodeTypes.StringList;
                default:
                    return ConfigurationFileNodeTypes.String;
            }
        }

        private static readonly Regex SizeText = new Regex(@"^\{Width=(-?\d+), Height=(-?\d+)\}$");

        private static object ReadValue(ConfigurationFileNodeTypes type, XElement element)
        {
            // Line children are collected for every type, but only the array and list cases use
            // them.
            List<string> lines = new List<string>();
            foreach (XElement line in element.Elements("Line"))
                lines.Add(line.Value);
            switch (type)
            {
                case ConfigurationFileNodeTypes.Font:
                    // All six child elements must be present; a missing one makes .Value throw,
                    // which ends the whole read.
                    return new Font(
                        element.Element("Name").Value,
                        float.Parse(element.Element("Size").Value),
                        (FontStyle)Enum.Parse(typeof(FontStyle), element.Element("Style").Value),
                        (GraphicsUnit)Enum.Parse(typeof(GraphicsUnit), element.Element("Unit").Value),
                        byte.Parse(element.Element("GdiCharSet").Value),
                        bool.Parse(element.Element("GdiVerticalFont").Value));
                case ConfigurationFileNodeTypes.StringArray:
                    return lines.ToArray();
                case ConfigurationFileNodeTypes.StringList:
                    return lines;
            }
            // Size is written as its ToString text, which no conversion reads back.
            Match size = SizeText.Match(element.Value);
            // Example: "{Width=640, Height=-1}" becomes Size(640, -1); the anchored pattern leaves
            // any other text as a string for later conversion.
            if (size.Success)
                return new Size(int.Parse(size.Groups[1].Value), int.Parse(size.Groups[2].Value));
            return element.Value;
        }

        #region encryption
        private static DixCrypt CreateCrypt()
        {
            // Each call builds a new crypt object over the same key file, so files encrypted here
            // decrypt in Decrypt.
            return new DixCryptRijndaelManaged(KeyFileName);
        }

        private static string Decrypt(string file)
        {
            byte[] data = CreateCrypt().Decrypt(DixFile.GetAsBytes(file));
            // A byte order mark in the decrypted data decides the encoding; without one, UTF-8 is
            // used.
            using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Hash as the configuration package computes it: MD5 of the UTF-8 text, Base64.
        /// </summary>
        private static string GetHash(string text)
        {
            return Convert.ToBase64String(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text)));
        }

        private bool IsInCatalog(string file, string text)
        {
            // The catalog sits next to the encrypted file and is named after the component, for
            // example Scanner.ConfigurationFileCatalog.enc; without it, no file passes.
            string catalogFile = Path.Combine(Path.GetDirectoryName(file), context.ComponentName + CatalogName + "." + EncryptedExtension);
            if (!File.Exists(catalogFile))
                return false;
            // Entries name the file without extension, for example Scanner.Standard; the name
            // matches ignoring case, but the hash must match exactly.
            string name = Path.GetFileNameWithoutExtension(file);
            string hash = GetHash(text);
            foreach (XElement entry in XElement.Parse(Decrypt(catalogFile)).Elements("File"))
            {
                if (entry.Value.Equals(name, StringComparison.InvariantCultureIgnoreCase) && (string)entry.Attribute("Hash") == hash)
                    return true;
            }
            return false;
        }

        private static void Encrypt(string file, string encryptionDirectory)
        {
            // The directory is concatenated directly, so it must end with a separator: C:\Out\ and
            // Scanner.Standard.xml give C:\Out\Scanner.Standard.enc.
            string encryptedFile = encryptionDirectory + Path.GetFileNameWithoutExtension(file) + "." + EncryptedExtension;
            DixFile.SaveToFile(CreateCrypt().Encrypt(DixFile.GetAsBytes(file)), encryptedFile);
        }

        /// <summary>
        /// Writes &lt;name&gt;.enc into encryptionDirectory (which ends with a separator).
        /// </summary>
        public static void EncryptConfiguationFile(string file, string encryptionDirectory)
        {
            Encrypt(file, encryptionDirectory);
        }

        /// <summary>
        /// The catalog is encrypted exactly like a configuration file, which lets IsInCatalog read
        /// it with Decrypt.
        /// </summary>
        public static void EncryptConfiguationFileCatalog(string file, string encryptionDirectory)
        {
            Encrypt(file, encryptionDirectory);
        }
        #endregion
    }
}

/*
 * Maps each configuration property to a registry key under HKEY_LOCAL_MACHINE and a value name,
 * then writes or reads the value and converts it between the property's type and registry data.
 * WriteProperty keeps each key it creates open in a cache for further writes until Cleanup closes
 * them all, so Cleanup belongs after a series of writes. ReadProperty opens and disposes a
 * read-only key for each call. Instances come only from CreatePropertyPersister.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using TordeRio.Dix.Configuration.ConfigurationProperties;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.Configuration.Serialization.DataContractSerializer
{
    /// <summary>
    /// Keeps the settings of a component in its registry key (DixRegistry:
    /// SOFTWARE\TordeRio\Dix\&lt;application&gt;\&lt;component&gt;), one value per property, in a
    /// subkey per configuration class ("Sub/Prop" is value Prop of subkey Sub). A global setting
    /// goes to the key of the component it is mapped to. Strings, numbers, enums, Guids and colors
    /// are kept as text, string arrays and lists as multi-strings, other types as DataContract XML.
    /// </summary>
    internal class PropertyPersisterContext
    {
        private readonly string applicationName;
        private readonly string componentName;
        /// <summary>
        /// Keyed by full key name, so each subkey is created once per instance however many
        /// properties it holds.
        /// </summary>
        private readonly Dictionary<string, RegistryKey> openKeys = new Dictionary<string, RegistryKey>();

        private PropertyPersisterContext(string applicationName, string componentName)
        {
            this.applicationName = applicationName;
            this.componentName = componentName;
        }

        public static PropertyPersisterContext CreatePropertyPersister(string applicationName, string componentName)
        {
            return new PropertyPersisterContext(applicationName, componentName);
        }

        private string GetKeyName(ConfigurationProperty property)
        {
            // A global setting with an empty mapped name stays in this component's key.
            string component = componentName;
            if (property.PropertyKind == ConfigurationPropertyKind.GlobalSetting && !string.IsNullOrEmpty(property.MappedComponentName))
                component = property.MappedComponentName;
            string keyName = DixRegistry.GetComponentSettingsKeyName(applicationName, component);
            // Example: key "Display/Colors/Back" adds subkey Display\Colors and stores value Back.
            // A key with no separator, or one starting with it, stays in the component key.
            int classEnd = property.Key.LastIndexOf(ConfigurationPropertyDictionary.ClassSeparator);
            if (classEnd > 0)
                keyName += "\\" + property.Key.Substring(0, classEnd).Replace(ConfigurationPropertyDictionary.ClassSeparator, '\\');
            return keyName;
        }

        public void WriteProperty(ConfigurationProperty property, ConfigurationWriteContext writeContext)
        {
            object value = property.Value;
            // A null value writes nothing, so any value already in the registry remains.
            if (value == null)
                return;
            string keyName = GetKeyName(property);
            RegistryKey key;
            if (!openKeys.TryGetValue(keyName, out key))
            {
                // CreateSubKey opens the key for writing, creating it when missing; this needs
                // write access to HKEY_LOCAL_MACHINE.
                key = Registry.LocalMachine.CreateSubKey(keyName);
                openKeys[keyName] = key;
            }
            key.SetValue(property.Name, ToRegistryValue(value));
        }

        public object ReadProperty(ConfigurationProperty property)
        {
            // When the key or value is missing, the method returns null, and
            // ConfigurationFileNodeDictionary then adds no entry for the property.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(GetKeyName(property), false))
            {
                if (key == null)
                    return null;
                object stored = key.GetValue(property.Name);
                if (stored == null)
                    return null;
                return FromRegistryValue(stored, property.Info.PropertyType);
            }
        }

        /// <summary>
        /// Closes the keys opened by WriteProperty.
        /// </summary>
        public void Cleanup()
        {
            foreach (RegistryKey key in openKeys.Values)
                key.Close();
            openKeys.Clear();
        }

        private static bool IsText(Type type)
        {
            // IConvertible covers strings, numeric types, enums, bool and DateTime.
            return typeof(IConvertible).IsAssignableFrom(type) || type == typeof(Guid) || type == typeof(Color);
        }

        private static object ToRegistryValue(object value)
        {
            // A string array is passed as is, and RegistryKey.SetValue stores it as a
            // multi-string.
            if (value is string[])
                return value;
            if (value is List<string>)
                return ((List<string>)value).ToArray();
            // Checked before IsText so a color is stored as hex ARGB, for example Color.Red as
            // FFFF0000, not as its ToString text.
            if (value is Color)
                return String.Format("{0:X}", ((Color)value).ToArgb());
            if (IsText(value.GetType()))
                return value.ToString();
            // Any other type is stored as the DataContract XML text of the value's runtime type.
            System.Runtime.Serialization.DataContractSerializer serializer = new System.Runtime.Serialization.DataContractSerializer(value.GetType());
            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text))
                serializer.WriteObject(writer, value);
            return text.ToString();
        }

        /// <summary>
        /// Text comes back as text; ConfigurationProperty converts it to the property's type.
        /// </summary>
        private static object FromRegistryValue(object stored, Type type)
        {
            // A multi-string comes back as string[], which is wrapped into the list type the
            // property declares.
            if (type == typeof(List<string>))
                return new List<string>((string[])stored);
            if (type == typeof(string[]) || IsText(type))
                return stored;
            // Reads back the XML written by ToRegistryValue, using the property's declared type
            // rather than the runtime type used when writing.
            System.Runtime.Serialization.DataContractSerializer serializer = new System.Runtime.Serialization.DataContractSerializer(type);
            using (XmlReader reader = XmlReader.Create(new StringReader((string)stored)))
                return serializer.ReadObject(reader);
        }
    }
}

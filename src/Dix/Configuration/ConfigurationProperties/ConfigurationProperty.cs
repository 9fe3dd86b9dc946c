/*
 * Wraps one reflected property of a configuration object together with its default value, its
 * value from the MDS file and its live value, which is read and written straight through
 * reflection on the owning object. Setting Value converts incoming data, often text from a
 * configuration file, to the type of the value the property currently holds. The comparison
 * methods tell whether the live value differs from the default or the MDS value, and
 * ShouldBeWritten combines them with the write mode. ToXmlWriter and WriteToPropertyPersister both
 * consult ShouldBeWritten before writing anything.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using TordeRio.Dix.Tools;
using System.Xml;
using TordeRio.Dix.Interfaces.Configuration;
using TordeRio.Dix.Configuration.Images;

namespace TordeRio.Dix.Configuration.ConfigurationProperties
{
    /// <summary>
    /// ConfigurationProperty represents all(!) configuration items.
    /// Mapping: Name maps to Key maps to Xml-Resource-File-Name (DixConfigurationClass.Name).
    /// </summary>
    class ConfigurationProperty
    {
        #region fields
        #region MappedComponentName
        /// <summary>
        /// Filled from the global-setting attribute when the property is reflected; not read in
        /// this class.
        /// </summary>
        private String mappedComponentName;
        public String MappedComponentName
        {
            get { return mappedComponentName; }
            set { mappedComponentName = value; }
        }
        #endregion
        #region PropertyKind
        private ConfigurationPropertyKind propertyKind;
        public ConfigurationPropertyKind PropertyKind
        {
            get { return propertyKind; }
            set { propertyKind = value; }
        }
        /// <summary>
        /// Used for sorting and grouping by kind, so the numeric order of the enum members decides
        /// the order of the trace output.
        /// </summary>
        public int GetPropertyKindAsInt()
        {
            return (int)PropertyKind;
        }
        /// <summary>
        /// Both kinds count as settings, so Settings mode writes setting and global-setting
        /// properties alike.
        /// </summary>
        public bool IsSetting()
        {
            return (PropertyKind == ConfigurationPropertyKind.Setting) ||
                (PropertyKind == ConfigurationPropertyKind.GlobalSetting);
        }
        #endregion
        #region Name,Key
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// The class field names joined by the class separator and ending in the property name,
        /// e.g. DLeft/Width; also the key in the property dictionary.
        /// </summary>
        private string key;
        public string Key
        {
            get { return key; }
            set { key = value; }
        }
        /// <summary>
        /// Returns the key without its last segment, with backslashes; e.g. DLeft/Inner/Width gives
        /// DLeft\Inner, and a key with no separator gives an empty string.
        /// </summary>
        public string GetKeyPath()
        {
            return Path.GetDirectoryName(Key.Replace('/', '\\'));
        }
        #endregion
        #region DefaultValue,MdsValue,Value
        /// <summary>
        /// the default value is taken from the DixConfiguration-Class
        /// </summary>
        private object defaultValue;
        /// <summary>
        /// A clone of the value found when the class was reflected, and null for image properties;
        /// resets clone it again, so a cloneable default does not share an instance with the live
        /// value.
        /// </summary>
        public object DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }
        /// <summary>
        /// the MdsValue is read from MDS-Configuration-File
        /// </summary>
        private object mdsValue;
        /// <summary>
        /// Stays null unless the mixer fills it; a null here makes IsDifferentToMdsValue fall back
        /// to the default value.
        /// </summary>
        public object MdsValue
        {
            get { return mdsValue; }
            set { mdsValue = value; }
        }
        /// <summary>
        /// the value is mixed from Mapping (key,value list),XmlConfigurationFile,MDS-XmlFile and XmlFile
        /// </summary>
        public object Value
        {
            // Nothing is cached: every read asks the owning object through reflection, so the
            // getter returns whatever the object holds now.
            get
            {
                return this.Info.GetValue(parentObject,null);
            }
            set
            {
                // The success flag of WriteToProperty is dropped, so when a conversion fails the
                // old value stays and the error is only traced.
                WriteToProperty(value);
            }
        }
        /// <summary>
        /// Picks the conversion from the runtime type of the current value, not from the declared
        /// property type. It returns false without writing when the property is read-only or
        /// currently holds null. Parse or conversion errors are traced and give false, and the
        /// property keeps its old value.
        /// </summary>
        private bool WriteToProperty(object value)
        {
            bool isString = value is String;
            PropertyInfo propertyInfo = this.Info;
            if (!propertyInfo.CanWrite)
                return false;
            object oldValue = null;
            try
            {
                oldValue = propertyInfo.GetValue(parentObject, null);

                // treat special handling for other types than string
                if (oldValue == null)
                    return false;
                if (oldValue is Color)
                {
                    if (isString)
                    {
                        // Text is read as hex ARGB; e.g. FF0000FF parses to 0xFF0000FF, and the
                        // int cast yields opaque blue. This is the form ToXmlWriter writes with
                        // {0:X}.
                        propertyInfo.SetValue(
                            parentObject, 
                            Color.FromArgb((int)UInt32.Parse( (String) value, System.Globalization.NumberStyles.HexNumber)), null);
                        return true;
                    }
                    else
                        if (value is Color)
                        {
                            propertyInfo.SetValue(parentObject, value, null);
                            return true;
                        }
                    return false;
                }
                // Enum.Parse uses the enum type of the current value, so a member name of that
                // enum, as ToXmlWriter writes it, converts back.
                if (oldValue is Enum)
                {
                    if (isString)
                    {
                        // format is like:System.Windows.Forms.DockStyle-Left
                        // format of configFile is DockStyle-Left
                        propertyInfo.SetValue(parentObject, Enum.Parse(oldValue.GetType(), (String)value), null);
                        return true;
                    }
                    else
                        if (value is Enum)
                        {
                            propertyInfo.SetValue(parentObject, value, null);
                            return true;
                        }
                    return false;
                }
                if (oldValue is Guid)
                {
                    // The value goes through ToString, so a Guid instance and its text form both
                    // end up as a new Guid.
                    string s = value.ToString();
                    propertyInfo.SetValue(parentObject, new Guid(s), null);
                }
                else if (oldValue is String[])
                {
                    // Convert.ChangeType returns a non-IConvertible value such as an array
                    // unchanged when it is already of the target type; otherwise it throws, and
                    // the catch below returns false.
                    propertyInfo.SetValue(parentObject, Convert.ChangeType(value, oldValue.GetType()), null);
                }
                else if (oldValue is List<String>)
                { 
                    propertyInfo.SetValue(parentObject, Convert.ChangeType(value, oldValue.GetType()), null);
                }
                else // e.g Size,....
                {
                    // format is like 128;128
                    propertyInfo.SetValue(parentObject, Convert.ChangeType(value, oldValue.GetType()), null);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format(
                    "WriteToProperty ERROR, Key:{0}, Property:{1}, oldValue:{2}, newValue:{3}",
                    Key, Name, oldValue, value), "DixConfig");
                DixTrace.WriteException(e, "DixConfig");
                return false;
            }
            return true;
        }
        #endregion
        #region Info
        /// <summary>
        /// reference to reflected configuration property of a configuration class
        /// </summary>
        private PropertyInfo info;
        public PropertyInfo Info
        {
            get { return info; }
            set { info = value; }
        }
        #endregion
        #region ParentObject
        /// <summary>
        /// reference to configuration class
        /// </summary>
        private object parentObject;
        public object ParentObject
        {
            get { return parentObject; }
            set { parentObject = value; }
        }
        #endregion
        #endregion
        #region methods
        #region PersistencyService
        /// <summary>
        /// Uses the same two filters as ToXmlWriter, skipping non-serializable property types and
        /// properties ShouldBeWritten rejects; the persister context does the actual write.
        /// </summary>
        public void WriteToPropertyPersister(ConfigurationWriteContext writeContext)
        {
            if (!this.Info.PropertyType.IsSerializable)
                return;
            if (!this.ShouldBeWritten(writeContext))
                return;
            writeContext.PersisterContext.WriteProperty(this, writeContext);
        }
        /// <summary>
        /// Returns what the persister context gives back without assigning it to Value.
        /// </summary>
        public object ReadFromPropertyPersister(ConfigurationReadContext readContext)
        {
            return readContext.PersisterContext.ReadProperty(this);
        }
        #endregion
        #region ToXml
        /// <summary>
        /// Element name for each entry of a string array or list, so a list becomes repeated Line
        /// elements inside the property element.
        /// </summary>
        private String LinePrefix = "Line";
        /// <summary>
        /// Writes one child element for each public property of o that has a serializable type and
        /// a non-null value, using the value's ToString text; name is not used.
        /// </summary>
        private void WriteProperties(System.Xml.XmlWriter writer, Object o, String name)
        {
            Type type = o.GetType();
            PropertyInfo[] propertyInfoArray = type.GetProperties();
            foreach (PropertyInfo propertyInfo in propertyInfoArray)
            {
                if (propertyInfo.PropertyType.IsSerializable)
                {
                    Object value = propertyInfo.GetValue(o, null);
                    if (value != null)
                    {
                        string s = value.ToString();
                        writer.WriteElementString(propertyInfo.Name, s);
                    }
                }
            }
        }
        private void WriteStringArray(System.Xml.XmlWriter writer, string[] slist, String name)
        {
            foreach (string s in slist)
                writer.WriteElementString(LinePrefix, s);
        }
        private void WriteStringList(System.Xml.XmlWriter writer, List<string> slist, String name)
        {
            foreach (string s in slist)
                writer.WriteElementString(LinePrefix, s);
        }
        /// <summary>
        /// Image properties are written as a name rather than as content: the key with separators
        /// turned into dots, or the configuration-specific image name when the image manager
        /// reports one outside the default configuration. Example: key DLeft/Logo becomes
        /// DLeft.Logo. ShouldBeWritten rejects image types in every mode but All, so this branch
        /// runs only in All mode.
        /// </summary>
        public void ToXmlWriter(System.Xml.XmlTextWriter wr, ConfigurationWriteContext writeContext)
        {
            if (!this.Info.PropertyType.IsSerializable)
                return;
            if (!this.ShouldBeWritten(writeContext))
                return;
            if (ConfigurationImageTypes.IsImageType(info.PropertyType))
            {
                string configurationSpecificImageName;

                string keyInCorrectFormat = Key.Replace(ConfigurationPropertyDictionary.ClassSeparator, '.');
                // The lookup runs before the default-configuration test, so it runs for the
                // default configuration as well, and its result is then ignored.
                if (
                    writeContext.RootConfigurationClass.imageManager.ConfigurationSpecificImageExists(
                        writeContext.Configuration,
                        keyInCorrectFormat,
                        out configurationSpecificImageName)
                    && !writeContext.Configuration.IsDefaultConfiguration())
                {
                    wr.WriteElementString(Name, configurationSpecificImageName);
                }
                else
                {
                    wr.WriteElementString(Name, keyInCorrectFormat);
                }
            }
            else
            {
                // Each Value read below is a new reflection call; a null value writes nothing, not
                // even an empty element.
                if (Value == null)
                    return;

                if (Value is Color)
                {
                    Color c = (Color)Value;
                    // {0:X} of the ARGB int gives uppercase hex without leading zeros; e.g. opaque
                    // red 0xFFFF0000 writes FFFF0000, and transparent 0x00FF0000 writes FF0000,
                    // which the hex parse in WriteToProperty reads back to the same value.
                    string s = String.Format("{0:X}", c.ToArgb());
                    wr.WriteStartElement(Name);
                    wr.WriteRaw(s);
                    wr.WriteEndElement();
                }
                else if (Value is Font)
                {
                    Font f = (Font)Value;
                    wr.WriteStartElement(Name);
                    // The Type attribute tells readers how to interpret the child elements that
                    // WriteProperties writes, one for each serializable Font property.
                    wr.WriteAttributeString("Type", "Font");
                    WriteProperties(wr, f, this.Name);
                    wr.WriteEndElement();
                }
                else if (Value is String[])
                {
                    string[] slist = (String[])Value;
                    wr.WriteStartElement(Name);
                    wr.WriteAttributeString("Type", "string[]");
                    WriteStringArray(wr, slist, this.Name);
                    wr.WriteEndElement();
                }
                else if (Value is List<String>)
                {
                    List<String> slist = (List<String>)Value;
                    wr.WriteStartElement(Name);
                    wr.WriteAttributeString("Type", "StringList");
                    WriteStringList(wr, slist, this.Name);
                    wr.WriteEndElement();
                }
                else if (Value is Enum)
                {
                    // Enum.ToString gives the member name, or a comma-separated list for combined
                    // flags, and Enum.Parse accepts both forms.
                    string s = Value.ToString();
                    wr.WriteStartElement(Name);
                    wr.WriteRaw(s);
                    wr.WriteEndElement();
                }
                else
                {
                    // All other types are written by ToString, and WriteElementString escapes the
                    // text.
                    string s = Value.ToString();
                    wr.WriteElementString(Name, s);
                }
            }
        }
        #endregion
        #region should be written?            
        /// <summary>
        /// Arrays and lists compare element by element, since Equals on them compares references
        /// only.
        /// </summary>
        public bool IsDifferentToDefaultValue()
        {
            // Arrays are compared by length first and then element by element with string
            // equality; e.g. {a,b} against {a,c} differs at index 1.
            if (this.Value is String[] && this.DefaultValue is String[])
            {
                String[] s1 = this.Value as String[];
                String[] s2 = this.DefaultValue as String[];
                if (s1.Length != s2.Length)
                    return true;
                for (int i = 0; i < s1.Length; i++)
                {
                    if (s1[i] != s2[i])
                        return true;
                }
                return false;
            }
            else if (this.Value is List<string> && this.DefaultValue is List<string>)
            {
                List<string> s1 = this.Value as List<string>;
                List<string> s2 = this.DefaultValue as List<string>;
                if (s1.Count != s2.Count)
                    return true;
                for (int i = 0; i < s1.Count; i++)
                {
                    if (s1[i] != s2[i])
                        return true;
                }
                return false;
            }
            // object.Equals handles null on either side: both null counts as equal and one null as
            // different. An array value paired with a non-array default reaches this line and is
            // compared by reference.
            return !object.Equals(this.Value, this.DefaultValue);
        }
        /// <summary>
        /// Makes the same comparisons as IsDifferentToDefaultValue but against MdsValue; a null
        /// MdsValue means no MDS value was loaded, so the default is used instead.
        /// </summary>
        public bool IsDifferentToMdsValue()
        {
            if (this.MdsValue == null)
                return this.IsDifferentToDefaultValue();
            if (this.Value is String[] && this.MdsValue is String[])
            {
                String[] s1 = this.Value as String[];
                String[] s2 = this.MdsValue as String[];
                if (s1.Length != s2.Length)
                    return true;
                for (int i = 0; i < s1.Length; i++)
                {
                    if (s1[i] != s2[i])
                        return true;
                }
                return false;
            }
            else if (this.Value is List<string> && this.MdsValue is List<string>)
            {
                List<string> s1 = this.Value as List<string>;
                List<string> s2 = this.MdsValue as List<string>;
                if (s1.Count != s2.Count)
                    return true;
                for (int i = 0; i < s1.Count; i++)
                {
                    if (s1[i] != s2[i])
                        return true;
                }
                return false;
            }
            return !object.Equals(this.Value, this.MdsValue);
        }
        /// <summary>
        /// All writes every property. In every other mode image properties are never written.
        /// Settings writes only setting kinds. Changes and any other mode write only values that
        /// differ from the baseline, which is the MDS value for systems other than Default and the
        /// default value otherwise.
        /// </summary>
        public bool ShouldBeWritten(ConfigurationWriteContext writeContext)
        {
            #region Mode All
            if (writeContext.WriteMode == ConfigurationPropertyWriteMode.All)
                return true;
            #endregion
            #region Mode Changes
            if (writeContext.WriteMode == ConfigurationPropertyWriteMode.Changes)
            {
                if (ConfigurationImageTypes.IsImageType(this.info.PropertyType))
                {
                    return false;
                }
                // Systems other than Default compare against the MDS value so values inherited from the
                // MDS file are not saved again.
                if (writeContext.Configuration.ConfigurationSystem != DixConfigurationSystem.Default)
                    return this.IsDifferentToMdsValue();
                else
                    return this.IsDifferentToDefaultValue();
            }
            #endregion
            #region Mode Settings
            if (writeContext.WriteMode == ConfigurationPropertyWriteMode.Settings)
            {
                if (ConfigurationImageTypes.IsImageType(this.info.PropertyType))
                {
                    return false;
                }
                return  this.IsSetting();
            }
            #endregion
            #region Mode default
            // Any mode not handled above behaves exactly like Changes.
            if (ConfigurationImageTypes.IsImageType(this.info.PropertyType))
            {
                return false;
            }
            if (writeContext.Configuration.ConfigurationSystem != DixConfigurationSystem.Default)
                return this.IsDifferentToMdsValue();
            else
                return this.IsDifferentToDefaultValue();
            #endregion
        }
        #endregion
        #endregion
    }
}

using System;
using TordeRio.Dix.Interfaces.Configuration;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Configuration.ConfigurationFile;

namespace TordeRio.Dix.Configuration.ConfigurationProperties
{
    /// <summary>
    /// Mixer takes entries from Xml configuration file and entries from mapping table and
    /// produces a new table with properties which maybe differ from defaults.
    /// Finally a properymixer writes its values back to configuration object.
    /// </summary>
    class ConfigurationPropertyMixer
    {
        /// <summary>
        /// Keyed by property key such as "DLeft/Width"; MixProperties iterates these keys and must
        /// have this set first.
        /// </summary>
        ConfigurationPropertyDictionary propertyDictionary;
        public ConfigurationPropertyDictionary PropertyDictionary
        {
            get { return propertyDictionary; }
            set { propertyDictionary = value; }
        }

        ConfigurationFileNodeDictionary configurationFileDictionary;
        public ConfigurationFileNodeDictionary ConfigurationFileDictionary
        {
            get { return configurationFileDictionary; }
            set { configurationFileDictionary = value; }
        }

        ConfigurationFileNodeDictionary mdsConfigurationFileDictionary;
        public ConfigurationFileNodeDictionary MdsConfigurationFileDictionary
        {
            get { return mdsConfigurationFileDictionary; }
            set { mdsConfigurationFileDictionary = value; }
        }

        ConfigurationFileNodeDictionary settingsDictionary;
        public ConfigurationFileNodeDictionary SettingsDictionary
        {
            get { return settingsDictionary; }
            set { settingsDictionary = value; }
        }

        /// <summary>
        /// A null or non-matching dictionary leaves newValue untouched, so a later source only
        /// overrides an earlier one when it has the key.
        /// </summary>
        private void SetValueFromDictionary(ref object newValue, string propertyKey, ConfigurationFileNodeDictionary dictionary)
        {
            if (dictionary == null)
                return;
            if (!dictionary.ContainsKey(propertyKey))
                return;
            newValue = dictionary[propertyKey];
        }
        private void SetValueFromDictionary(ConfigurationProperty property,ref object newValue, string propertyKey, ConfigurationFileNodeDictionary dictionary)
        {
            if (dictionary == null)
                return;
            if (!dictionary.ContainsKey(propertyKey))
                return;
            newValue = dictionary[propertyKey];
        }
        /// <summary>
        /// Order sets precedence: MDS file first, then configuration file, then settings, so
        /// settings win. Result is null when no source has the key.
        /// </summary>
        private object MixSources(ConfigurationProperty property, string propertyKey)
        {
            object newValue = null;
            // take entry from mdsConfigFile
            SetValueFromDictionary(ref newValue, propertyKey, this.MdsConfigurationFileDictionary);
            // take entry from configFile
            SetValueFromDictionary(ref newValue, propertyKey, this.ConfigurationFileDictionary);
            // take entry from settings
            SetValueFromDictionary(property,ref newValue, propertyKey,this.settingsDictionary);
            return newValue;
        }
        public void MixProperties()
        {
            // key and value pair
            foreach (string propertyKey in PropertyDictionary.Keys)
            {
                ConfigurationProperty property = PropertyDictionary[propertyKey];
                // A null result leaves the property holding its current value rather than clearing
                // it.
                object newValue = MixSources(property, propertyKey);

                if (newValue != null)
                    property.Value = newValue;
            }
        }
        /// <summary>
        /// Additionally Mixer puts MDS-Values into property.MdsValue. That values come from MDS Configuration file.
        /// Used in content manager to see if its an MDS installation.
        /// </summary>
        /// <param name="configuration"></param>
        public void MixProperties(IDixConfiguration configuration)
        {
            // key and value pair
            foreach (string propertyKey in PropertyDictionary.Keys)
            {
                ConfigurationProperty property = PropertyDictionary[propertyKey];
                object newValue = MixSources(property, propertyKey);
                if (newValue != null)
                    property.Value = newValue;
            }

            // MdsValue is filled only for systems other than Default; for Default it stays as it was, which
            // keeps comparisons against defaults.
            if(configuration.ConfigurationSystem!=DixConfigurationSystem.Default)
                foreach (string propertyKey in PropertyDictionary.Keys)
                {
                    // set MdsValue from MDS-File
                    ConfigurationProperty property = PropertyDictionary[propertyKey];
                    object newValue = null;
                    // Reads only the MDS dictionary so MdsValue reflects that file alone, not the
                    // mixed result; a missing key sets MdsValue to null.
                    this.SetValueFromDictionary(ref newValue, propertyKey, this.MdsConfigurationFileDictionary);
                    if (newValue != null)
                    {
                        // The file holds text: written through the property and read back, MdsValue
                        // gets the property's type, as Value has; then the mixed value is put back.
                        object mixedValue = property.Value;
                        property.Value = newValue;
                        newValue = property.Value;
                        property.Value = mixedValue;
                    }
                    property.MdsValue = newValue;
                }
        }
    }
}

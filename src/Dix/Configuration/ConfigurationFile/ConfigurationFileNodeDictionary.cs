using System;
using System.Collections.Generic;
using TordeRio.Dix.Configuration.ConfigurationProperties;

namespace TordeRio.Dix.Configuration.ConfigurationFile
{
    /// <summary>
    /// Values of one source (a configuration file or the settings), keyed like the property
    /// dictionary ("DLeft/Width"). Font, string arrays, string lists and Size are typed; other
    /// values may be text that ConfigurationProperty converts.
    /// </summary>
    class ConfigurationFileNodeDictionary : Dictionary<String, object>
    {
        /// <summary>
        /// Takes the persisted value of each setting that has one.
        /// </summary>
        public void ReadFromPropertyPersister(ConfigurationPropertyDictionary properties, ConfigurationReadContext readContext)
        {
            foreach (ConfigurationProperty property in properties.Values)
            {
                if (!property.IsSetting())
                    continue;
                object value = property.ReadFromPropertyPersister(readContext);
                if (value != null)
                    this[property.Key] = value;
            }
        }
    }
}

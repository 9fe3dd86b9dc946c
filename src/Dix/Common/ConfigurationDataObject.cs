/*
 * Takes a snapshot of another configuration: the constructor reads each value from the source
 * once, and the getters return those stored values rather than asking the source again. Only
 * ConfigurationSystem can be changed afterwards, so a caller can ask for a configuration's file
 * under another system, for example the CDS name, without touching the source configuration.
 */
using TordeRio.Dix.Interfaces.Configuration;
using TordeRio.Dix.Interfaces.License;

namespace TordeRio.Dix.Common
{
    /// <summary>
    /// A copy of a configuration's data whose configuration system can be changed, e.g. to find the
    /// MDS file of a CDS configuration.
    /// </summary>
    internal class ConfigurationDataObject : IDixConfiguration
    {
        /// <summary>
        /// Filled once by the constructor from the source's Is.../Get... methods; the matching
        /// methods below return them unchanged.
        /// </summary>
        private readonly bool isRelease;
        private readonly bool isDefault;
        private readonly bool isDeveloper;
        private readonly bool isReadOnly;
        private readonly string configurationName;
        private readonly DixCountry country;

        public ConfigurationDataObject(IDixConfiguration configuration)
        {
            DisplayName = configuration.DisplayName;
            DisplayNameWithId = configuration.DisplayNameWithId;
            ConfigurationId = configuration.ConfigurationId;
            ConfigurationSystem = configuration.ConfigurationSystem;
            isRelease = configuration.IsReleaseConfiguration();
            isDefault = configuration.IsDefaultConfiguration();
            isDeveloper = configuration.IsDeveloperConfiguration();
            isReadOnly = configuration.IsRreadOnly();
            configurationName = configuration.GetConfigurationName();
            country = configuration.GetCountry();
        }

        public string DisplayName { get; private set; }
        public string DisplayNameWithId { get; private set; }
        public int ConfigurationId { get; private set; }
        /// <summary>
        /// The only member with a public setter; assigning it changes this object only, never the
        /// configuration it was built from.
        /// </summary>
        public DixConfigurationSystem ConfigurationSystem { get; set; }

        public bool IsReleaseConfiguration() { return isRelease; }
        public bool IsDefaultConfiguration() { return isDefault; }
        public bool IsDeveloperConfiguration() { return isDeveloper; }
        public string GetConfigurationName() { return configurationName; }
        public bool IsRreadOnly() { return isReadOnly; }
        public DixCountry GetCountry() { return country; }
    }
}

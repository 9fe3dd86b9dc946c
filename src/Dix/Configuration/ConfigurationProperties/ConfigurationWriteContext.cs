using TordeRio.Dix.Configuration.Serialization.DataContractSerializer;
using TordeRio.Dix.Interfaces.Configuration;

namespace TordeRio.Dix.Configuration.ConfigurationProperties
{
    /// <summary>
    /// What a write of a component configuration works with: the mode, the configuration written,
    /// the root class and, for settings, the property persister.
    /// </summary>
    class ConfigurationWriteContext
    {
        public ConfigurationPropertyWriteMode WriteMode { get; set; }
        public IDixConfiguration Configuration { get; set; }
        public DixRootConfigurationClass RootConfigurationClass { get; set; }
        public PropertyPersisterContext PersisterContext { get; set; }
    }
}

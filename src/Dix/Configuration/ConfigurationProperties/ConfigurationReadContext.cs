using TordeRio.Dix.Configuration.Serialization.DataContractSerializer;
using TordeRio.Dix.Interfaces.Configuration;

namespace TordeRio.Dix.Configuration.ConfigurationProperties
{
    /// <summary>
    /// What a read of a component's settings works with.
    /// </summary>
    class ConfigurationReadContext
    {
        public IDixConfiguration Configuration { get; set; }
        public DixRootConfigurationClass RootConfigurationClass { get; set; }
        public PropertyPersisterContext PersisterContext { get; set; }
    }
}

using TordeRio.Dix.Interfaces.Configuration;

namespace TordeRio.Dix.Configuration
{
    /// <summary>
    /// Names shared by the configuration files and the active configuration.
    /// </summary>
    internal static class DixConfiguration
    {
        /// <summary>
        /// Root element of a component's configuration and settings files.
        /// </summary>
        public const string DixConfigurationRootElement = "DixConfiguration";

        /// <summary>
        /// The configuration the configuration manager has active.
        /// </summary>
        public static IDixConfiguration CurrentConfiguration
        {
            get { return DIX.ConfigurationManager.CurrentConfiguration; }
        }
    }
}

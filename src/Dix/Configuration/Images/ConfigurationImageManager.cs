using System.IO;
using TordeRio.Dix.Interfaces.Configuration;

namespace TordeRio.Dix.Configuration.Images
{
    /// <summary>
    /// Finds the configuration-specific images of a component: files named
    /// &lt;image key&gt;.&lt;configuration name&gt;.* in ImageDirectory.
    /// </summary>
    internal class ConfigurationImageManager
    {
        /// <summary>
        /// Folder of the configuration-specific images; null when the component has none.
        /// </summary>
        public string ImageDirectory;

        public bool ConfigurationSpecificImageExists(IDixConfiguration configuration, string key, out string name)
        {
            name = key + "." + configuration.GetConfigurationName();
            return ImageDirectory != null && Directory.Exists(ImageDirectory)
                && Directory.GetFiles(ImageDirectory, name + ".*").Length != 0;
        }
    }
}

using TordeRio.Dix.Configuration.Images;

namespace TordeRio.Dix.Configuration
{
    /// <summary>
    /// Base of a component's configuration classes. Its public writable properties are the
    /// configuration items; public fields whose type derives directly from this class are the
    /// child groups (ConfigurationPropertyDictionary reflects both).
    /// </summary>
    internal class DixConfigurationClass
    {
        /// <summary>
        /// The root of the tree this class belongs to; set when the tree is reflected.
        /// </summary>
        public DixRootConfigurationClass rootConfig;

        /// <summary>
        /// Path of this group from the root, with '.' separators ("" for the root).
        /// </summary>
        protected string fullName = "";

        public void SetFullName(string fullName)
        {
            this.fullName = fullName;
        }
    }

    /// <summary>
    /// Root of a component's configuration tree.
    /// </summary>
    internal class DixRootConfigurationClass : DixConfigurationClass
    {
        internal ConfigurationImageManager imageManager = new ConfigurationImageManager();

        /// <summary>
        /// True when the configuration files come from a configuration package: encrypted, with a
        /// catalog of their hashes (DixConfigurationFile).
        /// </summary>
        public virtual bool ConfigurationFileCatalogEnabled
        {
            get { return false; }
        }
    }
}

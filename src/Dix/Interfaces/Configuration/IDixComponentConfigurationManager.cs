using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Configuration
{
    /// <summary>
    /// Reads, writes and exports the configurations of one component.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixComponentConfigurationManager
    {
        /// <summary>
        /// Names and directories of the managed component.
        /// </summary>
        IDixComponentConfigurationContext Component { get; }
        /// <summary>
        /// Image manager for this component.
        /// </summary>
        IDixComponentConfigurationImageManager ImageManager { get; }

        /// <summary>
        /// Configuration that is currently active.
        /// </summary>
        IDixComponentConfiguration ComponentConfiguration { get; }

        /// <summary>
        /// Adds the default configuration to the available configurations
        /// of the Component and sets it as defaultConfigurationId.
        /// Delete all other available configurations.
        /// The developerConfigurationId is set to null.
        /// Use this function to create a basic / default configuration
        /// set for your component.
        /// </summary>
        void ResetToDefaultValues();

        /// <summary>
        /// Reads the supported configurations from the Configuration directory.
        /// </summary>
        void ReadConfiguration(bool withSettings);

        /// <summary>
        /// Writes the current configuration.
        /// </summary>
        string WriteCurrentConfiguration(out bool fileWritten);

        /// <summary>
        /// Clears the current configuration; fileWritten tells whether a file was changed.
        /// </summary>
        string ClearCurrentConfiguration(out bool fileWritten);

        /// <summary>
        /// Writes the settings of the components configuration manager (like the active config).
        /// </summary>
        string WriteSettings();

        /// <summary>
        /// Writes the given configuration; fileWritten tells whether a file was changed.
        /// </summary>
        string WriteConfiguration(IDixConfiguration configuration, out bool fileWritten);

        /// <summary>
        /// Overwrites current configuration with specified configuration and writes current configuration.
        /// </summary>
        string OverwriteCurrentConfigurationWith(IDixConfiguration configuration, out bool fileWritten);

        /// <summary>
        /// Gets the configuration's file name.
        /// </summary>
        string GetConfigurationFileName(IDixConfiguration configuration);

        /// <summary>
        /// Exports the configuration to the given file.
        /// </summary>
        string ExportConfiguration(IDixConfiguration configuration, string fileName);

        /// <summary>
        /// Exports only the values that differ from the default configuration, so fileWritten may
        /// be false when nothing differs.
        /// </summary>
        string ExportConfigurationDifferentToDefault(IDixConfiguration configuration, string fileName, out bool fileWritten);

        /// <summary>
        /// Returns the configuration properties as text for tracing.
        /// </summary>
        string TraceConfigurationProperties();

        /// <summary>
        /// Will be called after new configuration is loaded.
        /// </summary>
        void FireConfigurationChanged();
    }
}

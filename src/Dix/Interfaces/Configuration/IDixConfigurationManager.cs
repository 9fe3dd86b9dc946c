/*
 * Declares the configuration system: DixConfigurationSystem tells MDS, CDS and single-file Default
 * configurations apart, IDixConfigurationManager holds the current configuration, switches between
 * configurations, passes on settings changes and exports configurations, and IDixConfiguration
 * gives one configuration's name, id, kind and country.
 */
using TordeRio.Dix.Interfaces.License;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Configuration
{
    [ComVisible(false)]
    public enum DixConfigurationSystem
    {
        MDS,
        CDS,
        /// <summary>
        /// One configuration file, without an MDS file beneath it.
        /// </summary>
        Default
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixConfigurationManager
    {
        // properties
        IDixConfiguration CurrentConfiguration { get;}
        int ConfigurationChangedVersion { get;}

        // commands
        void ShowConfigurationEditor();

        List<IDixConfiguration> GetReleaseConfigurations();
        void SwitchToDeveloperConfiguration();
        /// <summary>
        /// Two overloads pick the target configuration, one by its numeric ConfigurationId and one
        /// by its name.
        /// </summary>
        void SwitchToConfiguration(int configurationId);
        void SwitchToConfiguration(string configurationName);

        void SettingsChanged();

        void GlobalSettingsChanged( string componentName );
        
        /// <summary>
        /// Unlike GlobalSettingsChanged, this variant also carries the name of the application that
        /// raised the change.
        /// </summary>
        void RemoteGlobalSettingsChanged( string callingApplicationName, string componentName );

        void StartSettingsChangedPolling();

        /// <summary>
        /// Takes an IDixComponentConfigurationManager, the per-component manager that writes and
        /// reloads that component's configuration.
        /// </summary>
        void AddActiveComponentConfigurationManager( IDixComponentConfigurationManager componentConfigurationManager );

		void ExportAllReleaseConfigurations( String toPath );

        void CreateMDSCDSDifferences(String toPath);

        void CreateDifferencesToDixVersion(String toPath, String releasedVersion);

        DixCountry CurrentCountry { get; }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixConfiguration
    {
        string DisplayName { get; }
        string DisplayNameWithId { get; }
        int ConfigurationId { get;}

        bool IsReleaseConfiguration();
        bool IsDefaultConfiguration();
        bool IsDeveloperConfiguration();
        string GetConfigurationName();
        bool IsRreadOnly();

        DixCountry GetCountry();

        /// <summary>
        /// Tells whether this configuration is MDS, CDS or Default.
        /// </summary>
        DixConfigurationSystem ConfigurationSystem { get; }
    }
}

/*
 * Gives a component configuration its component and application names and its configuration,
 * developer configuration, settings and temporary directories.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Configuration
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixComponentConfigurationContext
    {
        string ComponentName { get; }

        string ConfigurationDirectory { get; }
        string DeveloperConfigurationDirectory { get; }

        string SettingsDirectory { get; }

        string ApplicationName { get; }

        string TempDirectory { get; }
    }
}

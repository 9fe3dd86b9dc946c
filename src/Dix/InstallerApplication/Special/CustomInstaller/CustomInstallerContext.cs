using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces;

namespace TordeRio.Dix.InstallerApplication.Special.CustomInstaller
{
    /// <summary>
    /// Tells the custom installer whether it installs or uninstalls.
    /// </summary>
    enum InstallerMode
    {
        Installation,
        Deinstallation
    }

    /// <summary>
    /// Unknown (0) is the state before the logging directory has been checked.
    /// </summary>
    enum CustomLoggingDirStatus
    {
        Unknown,
        CustomLoggingDirExists,
        CustomLoggingDirDoesNotExists,
        /// <summary>
        /// Set when checking the directory threw, as opposed to plainly not existing.
        /// </summary>
        CustomLoggingDirException
    }
}

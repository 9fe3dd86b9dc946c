/*
 * Reads the installation registry record of one application once, in the constructor, and keeps
 * the installed flag, installed version, original name and version-in-folder flag as fields.
 * GetApplicationExePath then builds the exe path from these fields and the install folder, without
 * reopening the registry.
 */
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.Installer.Registry;

namespace TordeRio.Dix.InstallerApplication.Installer
{
    /// <summary>
    /// Installation record of one application, read once: whether it is installed and where its exe is.
    /// </summary>
    class InstalledApplicationInfo
    {
        private readonly string applicationName;
        private readonly string originalApplicationName;
        private readonly System.Version installedVersion;
        private readonly bool directoryContainsVersionNumber;

        public bool Installed { get; private set; }

        public InstalledApplicationInfo(string applicationName)
        {
            this.applicationName = applicationName;
            ApplicationInstallationRegistry registry = new ApplicationInstallationRegistry(applicationName);
            Installed = registry.IsApplicationInstalled();
            installedVersion = registry.InstalledVersion;
            originalApplicationName = registry.OriginalApplicationName;
            directoryContainsVersionNumber = registry.ApplicationDirectoryContainsVersionNumber;
            // Every value the path needs has already been copied into fields, so the registry can
            // be closed here.
            registry.Close();
        }

        /// <summary>
        /// Install folder (with the version number as the deinstaller builds it) plus the application's exe name.
        /// </summary>
        public string GetApplicationExePath()
        {
            string directory = Globals.Directories.GetInstallDirectory() + applicationName;
            // The version suffix is left off only when support for unversioned folders is on and
            // the registry says this folder has no version number.
            if (!Globals.ApplicationDirectoryWithNoVersionNumberSupportEnabled || directoryContainsVersionNumber)
            {
                System.Version baseVersion = new System.Version(installedVersion.Major, installedVersion.Minor, System.Math.Max(installedVersion.Build, 0), 0);
                directory = directory + '.' + baseVersion.ToString(4);
            }
            // A null or empty original name falls back to the name passed to the constructor.
            string exeName = string.IsNullOrEmpty(originalApplicationName) ? applicationName : originalApplicationName;
            return DixTools.AppendDirectorySeparator(directory) + Globals.GetApplicationExeName(exeName);
        }
    }
}

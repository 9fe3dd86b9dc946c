namespace TordeRio.TelveRix.Info
{
    using System.Runtime.InteropServices;
    using TordeRio.Dix.Interfaces.Installer;
    using TordeRio.Dix.Serializer;

    /// <summary>
    /// Texts the application's own installer shows on its pages, in the language of TelveRix.
    /// </summary>
    [ComVisible(false)]
    public class DixApplicationInstallerText
    {
        public string SoftKeyEsc = "";
        public string SoftKeyPrev = "";
        public string SoftKeyNext = "";
        public string InstallerCaption = "";
        public string InstallerTopic = "";
    }

    /// <summary>
    /// What TelveRix hands an application's own installer or uninstaller, as an XML file whose path
    /// follows the -install or -deinstall switch.
    /// </summary>
    [ComVisible(false)]
    public class DixApplicationInstallerInfo
    {
        public DixApplicationInstallerText Text = new DixApplicationInstallerText();

        public string InstallerName = "";
        public string ApplicationName = "";
        public string OriginalApplicationName = "";
        public string ApplicationDisplayName = "";
        public string ApplicationVersion = "";
        public string InstalledApplicationVersion = "";
        public string InstallationSourceDirectory = "";
        public string InstallationDestinationDirectory = "";
        /// <summary>
        /// Handle of the TelveRix main window (decimal), the owner of the child's windows.
        /// </summary>
        public string TelveRixWindowHandle = "";
        public bool InstallDeviceDrivers;
        public bool MainFormVisible = true;
        public DixInstallationType InstallationType = DixInstallationType.Application;

        public static DixSerializer<DixApplicationInstallerInfo> Serializer = new DixSerializer<DixApplicationInstallerInfo>();
    }
}

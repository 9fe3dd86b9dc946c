using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Properties;
using TordeRio.Dix.Special.LanroVel;
using System.Drawing;


namespace TordeRio.Dix.InstallerApplication.Special.LanroVel
{
    /// <summary>
    /// Special class implementing the Special Installer interface to control
    /// the generic installer application based on the local user interaction
    /// and interpret certain parameters of primary and secondary MSI packages.
    /// </summary>
    internal class SpecialInstallerLanroVel : SpecialInstallerBase
    {
        /// <summary>
        /// Public so other code can refer to this name.
        /// </summary>
        public const string SpecialInstallerName = "SpecialInstallerLanroVel";
        private const string SpecialLinkFolderName = "LanroVel";
        private const string SpecialInstallerCaption = "LanroVel";

        /// <summary>
        /// Special Logo. Compiled in as internal resource.
        /// </summary>
        private readonly Bitmap SpecialInstallerLogo = Resources.LanroVel;

        #region Override InstallerBase Methods

        /// <summary>
        /// If false, then the installer application will not show any console output and returns successfully "!= 0".
        /// This flag e.g. depends on sub parameters of mode Justart: "-onlyTouchFonts" or "-onlyListFonts"
        /// </summary>
        /// <returns>Yes or No</returns>
        public override string GetUserInteractiveMode()
        {
            return "false";
        }
        /// <summary>
        /// If false, installer GUI is Not Visible.
        /// In this case the specil installer has to control installation.
        /// </summary>
        public override bool InstallerVisible
        {
            // Unlike the hidden JALDANIA and QUAVANIA installers, this one shows the installer
            // GUI.
            get { return true; }
        }

        /// <summary>
        /// If false then only Deinstallation, but no Selection of Installation Changes possible
        /// </summary>
        public override bool DeinstallerSelectInstallationChanges
        {
            get { return false; }
        }
        /// <summary>
        /// Name of Special Installer, which e.g. can be written into log file
        /// </summary>
        public override string Name
        {
            get { return SpecialInstallerName; }
        }
        public override string InstallerName
        {
            get { return SpecialInstallerCaption; }
        }
        public override Bitmap Logo
        {
            get
            {
                return SpecialInstallerLogo;
            }
        }
        public override string LinkFolderName
        {
            get
            {
                return SpecialLinkFolderName;
            }
        }

        #endregion Override InstallerBase Methods



        /// <summary>
        /// Create a new instance of SpecialInstaller
        /// </summary>
        public SpecialInstallerLanroVel()
        {
        }

        /// <summary>
        /// Event handler called by installer application indicating primary logic initialized.
        /// </summary>
        public override void InstallerStartedAndLoggingInitialized()
        {
            // Only calls the base implementation.
            base.InstallerStartedAndLoggingInitialized();
        }

        /// <summary>
        /// Called after the installation of an application was performbed
        /// </summary>
        /// <param name="info">information of apllciaition installed</param>
        /// <param name="status">installation status</param>
        public override void AfterApplicationInstallation(ExtendedApplicationInstallationInfo info, int status)
        {
            // The LanroVel marker is set for every application installed, whatever the status,
            // before the base handling runs.
            MMRegistry.SetLanroVelInstallation();

            base.AfterApplicationInstallation(info, status);
        }
    }
}

using System.Drawing;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Deinstaller;
using TordeRio.Dix.InstallerApplication.Deinstaller.States;
using TordeRio.Dix.InstallerApplication.Registry;
using TordeRio.Dix.InstallerApplication.States;

namespace TordeRio.Dix.InstallerApplication.Special
{
    /// <summary>
    /// Standard installer behaviour; a customer installer overrides the members it changes.
    /// InstallerFactory picks the class whose Name is the SpecialInstallerName of the TelveRixInfo.
    /// </summary>
    internal class SpecialInstallerBase
    {
        private static readonly Bitmap BlankLogo = new Bitmap(1, 1);

        /// <summary>
        /// Installer data of the running installation, set by BeforeRunDialog.
        /// </summary>
        public InstallerData Data { get; set; }

        public virtual Bitmap Logo
        {
            get { return BlankLogo; }
        }

        public virtual string Name
        {
            get { return "TelveRix"; }
        }

        public virtual string InstallerName
        {
            get { return "TelveRix"; }
        }

        public virtual string LinkFolderName
        {
            get { return "TelveRix"; }
        }

        public virtual bool InstallerVisible
        {
            get { return true; }
        }

        public virtual bool DeinstallerSelectInstallationChanges
        {
            get { return true; }
        }

        public virtual bool DeinstallerSelectDeinstallApplications
        {
            get { return true; }
        }

        /// <summary>
        /// "true", "false" or "" (no preset): the UserInteractive value of the installation registry.
        /// </summary>
        public virtual string GetUserInteractiveMode()
        {
            return InstallerRegistry.GetUserInteractiveMode();
        }

        public virtual bool UseTordeRioDixInstallationDirRegValue()
        {
            return true;
        }

        /// <summary>
        /// Returns true when the special installer has selected the applications itself.
        /// </summary>
        public virtual bool ApplyDeinstallCommandlineParameters(DeinstallerMode mode, DeinstallerData data)
        {
            return false;
        }

        public virtual void DeinstallApplicationsCompleted(DeinstallerData data)
        {
        }

        public virtual void DeinstallApplicationsDataCompleted(DeinstallerData data)
        {
        }

        public virtual int BeforeRunDialog(InstallerData data)
        {
            this.Data = data;
            return 0;
        }

        public virtual void AfterCheckForAdministrativeRights(InstallerData data)
        {
        }

        public virtual void BeforeBeginInstall(InstallerData data)
        {
        }

        public virtual void ExitInstallation(int retCode)
        {
        }

        public virtual void InstallerStartedAndLoggingInitialized()
        {
        }

        public virtual void AfterApplicationInstallation(ExtendedApplicationInstallationInfo info, int status)
        {
        }

        public virtual bool IsThereAnySpecialDataToInstall()
        {
            return false;
        }

        public virtual int InstallSpecialData(ISpecialDataInstallation feedback)
        {
            return 0;
        }
    }
}

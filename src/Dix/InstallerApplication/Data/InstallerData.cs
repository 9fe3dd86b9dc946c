using System;
using System.Diagnostics;
using System.IO;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplicationCommon;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication.Data
{
    /// <summary>
    /// The data the install states and pages share: the installation source and its TelveRixInfo,
    /// the offered applications and configurations, and the result of the run.
    /// </summary>
    class InstallerData
    {
        public string InstallationSource = "";
        public TelveRixInfo InstallerInfo = new TelveRixInfo();
        public ApplicationsData Applications = new ApplicationsData();
        public DixConfigurationsData DixConfigurations = new DixConfigurationsData();
        public SpecialParameters SpecialParameters = new SpecialParameters();
        public AdditionalParameters AdditionalParameters = new AdditionalParameters();
        public string InstallationDoneMessage = "";
        public string ErrorMessage = "";
        public string TelveRixWindowHandleString = "";
        public bool InstallerVisible = true;

        /// <summary>
        /// Any value other than Ok ends the run on the error page; it is the exit code.
        /// </summary>
        public int InstallationStatus = (int)(uint)TelveRixApplicationErrorCodes.Ok;

        private bool userInteractive;

        public bool UserInteractive
        {
            get { return userInteractive; }
        }

        internal void SetUserInteractive(bool userInteractive)
        {
            this.userInteractive = userInteractive;
        }

        public InstallerData(string installationSource)
        {
            InstallationSource = installationSource;
            userInteractive = Globals.UserInteractive;
        }

        /// <summary>
        /// Reads the TelveRixInfo file named by InstallationSource and collects its applications and
        /// configurations. A missing or unreadable file is reported as the installation status.
        /// </summary>
        public bool LoadInstallerInfo()
        {
            Trace.WriteLine("Load installation source: " + InstallationSource, "TelveRix");
            Globals.TelveRixInfoFile = InstallationSource;
            if (!File.Exists(InstallationSource))
            {
                ReportError(TelveRixApplicationErrorCodes.MissingDixinstFile);
                return false;
            }
            try
            {
                InstallerInfo = TelveRixInfo.LoadFromXmlFile(InstallationSource);
                Applications = new ApplicationsData(InstallerInfo.UserInteractions.CheckApplicationDependencies);
                Applications.ReinstallAllowed = InstallerInfo.UserInteractions.ReinstallAlreadyInstalledApplications;
                Applications.DowngradeAllowed = InstallerInfo.ApplicationDowngradeEnabled;
                Applications.CollectApplications(this, InstallerInfo.UserInteractions.SelectApplications && UserInteractive);
                DixConfigurations.CollectData(InstallerInfo);
            }
            catch (Exception e)
            {
                DixTrace.WriteException(e, "InstallerData");
                ReportError(TelveRixApplicationErrorCodes.ERR_EXCEPTION);
                return false;
            }
            return true;
        }

        public void ReportError(TelveRixApplicationErrorCodes error)
        {
            ReportError((int)(uint)error);
        }

        public void ReportError(int error)
        {
            Trace.WriteLine("ERROR: " + ((TelveRixApplicationErrorCodes)(uint)error).ToString(), "TelveRixApplication");
            InstallationStatus = error;
        }
    }
}

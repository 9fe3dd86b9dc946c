using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.States;
using TordeRio.Dix.Tools;
using TordeRio.TelveRix;
using TordeRio.Dix.Tools.Installer.Registry;
using System.Diagnostics;
using System.IO;
using TordeRio.Dix.InstallerApplication.Component.Errors;


namespace TordeRio.Dix.InstallerApplication.Special.ApplicationData
{
    /// <summary>
    /// Special class implementing the Special Installer interface to control
    /// the generic installer application based on the local user interaction.
    /// </summary>
    internal class SpecialApplicationDataInstaller : SpecialInstallerBase
    {
        public const string SpecialInstallerName = "ApplicationDataInstaller";


        /// <summary>
        /// is called after called, but before the main dialog is run, so that the user Interaction can e.g. be preset
        /// is helpfull if certain SpecialParameters like extract of source files,
        /// should not be copied like fonts, because they e.g. may not be installed,
        /// because already installed by other toolkits
        /// </summary>
        public override int BeforeRunDialog(InstallerData data)
        {
            base.BeforeRunDialog(data);

            // Data-only installs never install fonts.
            data.SpecialParameters.InstallFonts = false;

            return 0; // ERROR_SUCCESS
        }



        public override bool IsThereAnySpecialDataToInstall()
        {
            // Always true, so InstallSpecialData is used for this installer.
            return true;
        }



        /// <summary>
        /// Directory as copy source: the "Data" sub directory of the installation source.
        /// </summary>
        /// <returns></returns>
        string GetDataSourceDirectory()
        {
            return Globals.GetInstallationSourceSubDirectory("Data");
        }

        /// <summary>
        /// SpecialParameters:
        /// 1) Copies Source Directory Content to TargetDirectory
        /// 2) Writes Version to the application data installation registry
        /// </summary>
        /// <param name="feedback"></param>
        /// <returns></returns>
        public override int InstallSpecialData(ISpecialDataInstallation feedback)
        {
            string ApplicationNameKey = "ApplicationName";
            string DataVersionKey = "DataVersion";
            string ContentKey = "Content";

            feedback.UpdateStatus(DIX.Text.States.InstallationOfApplicationDataInProgress);

            Trace.WriteLine("ApplicationDataInstaller CustomParameters: " + Data.InstallerInfo.UserInteractions.CustomParameters, this.Name);
            CustomParameters customParameters = new CustomParameters(Data.InstallerInfo.UserInteractions.CustomParameters);

            // Checks run in this order, each with its own code: ApplicationName missing,
            // DataVersion missing, ApplicationName empty. Content is optional and defaults to
            // empty.
            if (customParameters.ContainsKey(ApplicationNameKey) == false)
            {
                Trace.WriteLine("ApplicationDataInstaller missing ApplicationName= in CustomParameters", this.Name);
                return (int)TelveRixApplicationErrorCodes.ApplicationDataInstallerMissingApplicationName;
            }

            string ApplicationName = customParameters[ApplicationNameKey];

            if (customParameters.ContainsKey(DataVersionKey) == false)
            {
                Trace.WriteLine("ApplicationDataInstaller missing DataVersion= in CustomParameters", this.Name);
                return (int)TelveRixApplicationErrorCodes.ApplicationDataInstallerMissingDataVersion;
            }

            string DataVersion = customParameters[DataVersionKey];

            string DataContent = "";
            if (customParameters.ContainsKey(ContentKey) == true)
            {
                DataContent = customParameters[ContentKey];
            }

            if (string.IsNullOrEmpty(ApplicationName))
            {
                Trace.WriteLine("ApplicationDataInstaller ApplicationName is empty", this.Name);
                return (int)TelveRixApplicationErrorCodes.ApplicationDataInstallerApplicationNameIsEmpty;
            }

            string ApplicationDataSubdir = DixDirectories.GetApplicationDataSubDirectory(ApplicationName);
            // The target is the install directory plus the application data subdirectory, with a
            // trailing separator added.
            string DestinatinationDirectory = DixTools.AppendDirectorySeparator(Globals.Directories.GetInstallDirectory() + ApplicationDataSubdir);

            string SourceDirectory = GetDataSourceDirectory();

            // This check comes before the target is deleted, so a missing source leaves the old
            // data in place.
            if (!Directory.Exists(SourceDirectory))
            {
                Trace.WriteLine("ApplicationDataInstaller DataSourceDirectory does not exist: " + SourceDirectory, this.Name);
                return (int)TelveRixApplicationErrorCodes.ApplicationDataInstallerDataSourceDirectoryDoesNotExist;
            }

            Trace.WriteLine("ApplicationDataInstaller delete DestinatinationDirectory: " + DestinatinationDirectory, this.Name);
            // The old data is deleted before copying, so files no longer in the source do not
            // remain.
            DixDirectory.Delete(DestinatinationDirectory);

            Trace.WriteLine("ApplicationDataInstaller create DestinatinationDirectory", this.Name);
            DixDirectory.Create(DestinatinationDirectory);

            // Failure to create the target is only traced; the copy is still attempted.
            if (!Directory.Exists(DestinatinationDirectory))
            {
                Trace.WriteLine("ApplicationDataInstaller could not create DestinatinationDirectory: " + DestinatinationDirectory + ", continueing", this.Name);
            }

            Trace.WriteLine("ApplicationDataInstaller running", this.Name);

            Trace.WriteLine("ApplicationDataInstaller DataSourceDirectory exists: " + SourceDirectory, this.Name);

            DixDirectory.Copy(SourceDirectory, DestinatinationDirectory);

            //
            // release installation feedback
            //
            feedback.UpdateStatus(DIX.Text.Special.DataSuccessfullyInstalled);

            Data.InstallationDoneMessage = DIX.Text.Special.DataSuccessfullyInstalled + ":\n\n" + ApplicationDisplayNames.GetApplicationDisplayName(ApplicationName) + " " + DIX.Text.Special.ApplicationData + ": " + DataContent + ", " + DataVersion;

            // The registry is written only after the copy, so a failed run does not record the new
            // version.
            ApplicationDataInstallationRegistry dataRegistry = new ApplicationDataInstallationRegistry(ApplicationName);
            dataRegistry.InstalledDataVersion = ApplicationDataInstallationRegistry.GetVersionFromString(DataVersion);
            dataRegistry.InstalledDataContent = DataContent;
            dataRegistry.SpecialDataInstaller = SpecialInstallerName;
            dataRegistry.Close();

            return 0; // STATUS_SUCCESS
        }


        #region Override InstallerBase Methods

        /// <summary>
        /// Name of Special Installer, which e.g. can be written into log file
        /// </summary>
        public override string Name
        {
            get { return SpecialInstallerName; }
        }

        #endregion Override InstallerBase Methods


    }
}

/*
 * Installs one application's data folder after the packages are in place. Its settings come from
 * the user interaction CustomParameters. ApplicationName is required and must be non-empty, while
 * Content is optional text for the final message. Each failed check logs and returns its own error
 * code before anything is deleted. On success the destination is deleted, recreated and filled
 * from the source Data folder, the completion message is set and 0 is returned.
 */
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.States;
using TordeRio.Dix.Tools;
using TordeRio.TelveRix;
using TordeRio.Dix.Tools.Installer.Registry;
using System.Diagnostics;
using System.IO;
using TordeRio.Dix.InstallerApplication.Component.Errors;

namespace TordeRio.Dix.InstallerApplication.Special.NoLeak
{
    /// <summary>
    /// special installation for nooliks data
    /// runs after installation of all packages
    /// detects where to install data based on CustomParameters
    /// beforehand tries to delete existing directory
    /// afterwards copys Installer Source 'Data' folder 
    /// </summary>
    class SpecialInstallerNoLeak : SpecialInstallerBase
    {
        /// <summary>
        /// Name returns this constant; it is also the category of every trace line written here.
        /// </summary>
        public const string SpecialInstallerName = "NoLeakDataInstaller";

        public override int BeforeRunDialog(InstallerData data)
        {
            base.BeforeRunDialog(data);

            // Font installation is switched off before the dialog runs, because this installer
            // only copies data.
            data.SpecialParameters.InstallFonts = false;

            return 0;
        }

        public override bool IsThereAnySpecialDataToInstall()
        {
            return true;
        }

        string GetDataSourceDirectory()
        {
            return Globals.GetInstallationSourceSubDirectory("Data");
        }

        public override int InstallSpecialData(ISpecialDataInstallation feedback)
        {
            // ApplicationName must be present and non-empty; Content is optional and defaults to
            // an empty string.
            string applicationNameKey = "ApplicationName";
            string instructionsKey = "Content";

            feedback.UpdateStatus(DIX.Text.States.InstallationOfApplicationDataInProgress);

            Trace.WriteLine("NoLeakDataInstaller CustomParameters: " + this.Data.InstallerInfo.UserInteractions.CustomParameters, this.Name);

            CustomParameters customParameters = new CustomParameters(this.Data.InstallerInfo.UserInteractions.CustomParameters);
            if (!customParameters.ContainsKey(applicationNameKey))
            {
                Trace.WriteLine($"NoLeakDataInstaller missing {applicationNameKey}= in CustomParameters", this.Name);
                return (int)TelveRixApplicationErrorCodes.ApplicationDataInstallerMissingApplicationName;
            }

            // A missing key returns the missing-name code and an empty value returns the
            // empty-name code; the empty check comes after Content is read, but no work happens in
            // between.
            string applicationName = customParameters[applicationNameKey];
            string instructions = "";
            if (customParameters.ContainsKey(instructionsKey))
            {
                instructions = customParameters[instructionsKey];
            }
            if (string.IsNullOrEmpty(applicationName))
            {
                Trace.WriteLine($"NoLeakDataInstaller ApplicationName is empty", this.Name);
                return (int)TelveRixApplicationErrorCodes.ApplicationDataInstallerApplicationNameIsEmpty;
            }

            string relativeToInstallPath = DixDirectories.GetApplicationDataSubDirectory(applicationName);
            string destinatinationDirectory = DixTools.AppendDirectorySeparator(Globals.Directories.GetInstallDirectory() + relativeToInstallPath);

            string dataSourceDirectory = GetDataSourceDirectory();
            // The source is checked before the delete below, so a missing Data folder leaves the
            // existing destination untouched.
            if (!Directory.Exists(dataSourceDirectory))
            {
                Trace.WriteLine("NoLeakDataInstaller DataSourceDirectory does not exist: " + dataSourceDirectory, this.Name);
                return (int)TelveRixApplicationErrorCodes.ApplicationDataInstallerDataSourceDirectoryDoesNotExist;
            }

            Trace.WriteLine("NoLeakDataInstaller delete DestinatinationDirectory: " + destinatinationDirectory, this.Name);
            // Deleting first keeps files that are not in the new source from remaining in the
            // destination.
            DixDirectory.Delete(destinatinationDirectory);

            Trace.WriteLine("NoLeakDataInstaller create DestinatinationDirectory", this.Name);
            DixDirectory.Create(destinatinationDirectory);
            // A failed create is only logged; the copy is still attempted.
            if (!Directory.Exists(destinatinationDirectory))
            {
                Trace.WriteLine("NoLeakDataInstaller could not create DestinatinationDirectory: " + destinatinationDirectory + ", continueing", this.Name);
            }

            Trace.WriteLine("NoLeakDataInstaller running", this.Name);

            Trace.WriteLine("NoLeakDataInstaller DataSourceDirectory exists: " + dataSourceDirectory, this.Name);

            DixDirectory.Copy(dataSourceDirectory, destinatinationDirectory);

            feedback.UpdateStatus(DIX.Text.Special.DataSuccessfullyInstalled);
            this.Data.InstallationDoneMessage = DIX.Text.Special.DataSuccessfullyInstalled;
            // The message becomes the success text, a colon, two line breaks, then the display
            // name, the application data label and the Content text, which is empty when Content
            // was not given; the null cast selects the GetApplicationDisplayName overload.
            this.Data.InstallationDoneMessage += ":\n\n" + ApplicationDisplayNames.GetApplicationDisplayName(applicationName, (ApplicationInstallationRegistry)null) + " " + DIX.Text.Special.ApplicationData + ": " + instructions;

            return 0;
        }

        public override string Name
        {
            get
            {
                return SpecialInstallerName;
            }
        }
    }
}

/*
 * Installs an application's data folder as a special installer step. InstallSpecialData reads
 * ApplicationName, DataVersion and an optional Content entry from the user interaction custom
 * parameters. It resolves the application's data subdirectory under the install directory, deletes
 * it, recreates it and copies the source Data subdirectory into it. It then sets the completion
 * message and records version, content and installer name through
 * ApplicationDataInstallationRegistry. Each precondition failure returns its own nonzero code
 * before anything is deleted; success returns 0.
 */
namespace TordeRio.Dix.InstallerApplication.Special.ApplicationData
{
    using System.Diagnostics;
    using System.IO;
    using TordeRio.TelveRix;
    using TordeRio.Dix.InstallerApplication.Data;
    using TordeRio.Dix.InstallerApplication.States;
    using DIX = TordeRio.Dix.InstallerApplication.DIX;
    using TordeRio.Dix.Tools;
    using TordeRio.Dix.Tools.Installer.Registry;

    internal class ApplicationDataInstaller : SpecialInstallerBase
    {
        public const string SpecialInstallerName = "ApplicationDataInstaller";

        /// <summary>
        /// Lets the base class prepare first, then switches font installation off for this
        /// installer; 0 signals success.
        /// </summary>
        public override int BeforeRunDialog(InstallerData data)
        {
            base.BeforeRunDialog(data);

            data.SpecialParameters.InstallFonts = false;
            return 0;
        }

        /// <summary>
        /// Reports unconditionally that there is data to install; nothing here checks the source
        /// directory or the parameters.
        /// </summary>
        public override bool IsThereAnySpecialDataToInstall()
        {
            return true;
        }

        private string GetDataSourceDirectory()
        {
            return Globals.GetInstallationSourceSubDirectory("Data");
        }

        public override int InstallSpecialData(ISpecialDataInstallation feedback)
        {
            string keyApplicationName = "ApplicationName";
            string keyDataVersion = "DataVersion";
            string keyContent = "Content";

            feedback.UpdateStatus(DIX.Text.States.InstallationOfApplicationDataInProgress);

            Trace.WriteLine("ApplicationDataInstaller CustomParameters: " + this.Data.InstallerInfo.UserInteractions.CustomParameters, this.Name);

            // The raw string is split on ';' and '=', so
            // "ApplicationName=App;DataVersion=2.1;Content=Maps" gives three entries; key lookups
            // are case-sensitive.
            CustomParameters customParameters = new CustomParameters(this.Data.InstallerInfo.UserInteractions.CustomParameters);

            if (! customParameters.ContainsKey(keyApplicationName))
            {
                Trace.WriteLine("ApplicationDataInstaller missing ApplicationName= in CustomParameters", this.Name);
                return 268529741;
            }

            string applicationName = customParameters[keyApplicationName];

            if (!customParameters.ContainsKey(keyDataVersion))
            {
                Trace.WriteLine("ApplicationDataInstaller missing DataVersion= in CustomParameters", this.Name);
                return 268529744;
            }

            string dataVersion = customParameters[keyDataVersion];

            // Content is optional; without it an empty string ends up in the done message and in
            // the registry.
            string dataContent = "";
            if (customParameters.ContainsKey(keyContent))
            {
                dataContent = customParameters[keyContent];
            }

            // This runs after the DataVersion check, so "ApplicationName=" with no DataVersion
            // entry returns the missing-version code, not the empty-name one.
            if (string.IsNullOrEmpty(applicationName))
            {
                Trace.WriteLine("ApplicationDataInstaller ApplicationName is empty", this.Name);
                return 268529742;
            }

            string subDirectory = TordeRio.Dix.Tools.DixDirectories.GetApplicationDataSubDirectory(applicationName);

            // The subdirectory is appended to the install directory and a trailing separator is
            // added, giving the folder that is wiped and refilled below.
            string destinatinationDirectory = DixTools.AppendDirectorySeparator(Globals.Directories.GetInstallDirectory() + subDirectory);

            string dataSourceDirectory = this.GetDataSourceDirectory();

            // The source is checked before the destination is wiped, so a missing source leaves the
            // application's data folder as it was.
            if (!Directory.Exists(dataSourceDirectory))
            {
                Trace.WriteLine("ApplicationDataInstaller DataSourceDirectory does not exist: " + dataSourceDirectory, this.Name);
                return 268529743;
            }

            Trace.WriteLine("ApplicationDataInstaller delete DestinatinationDirectory: " + destinatinationDirectory, this.Name);
            // Deleting first means files from an earlier data version that are absent from the
            // source do not survive the reinstall.
            DixDirectory.Delete(destinatinationDirectory);

            Trace.WriteLine("ApplicationDataInstaller create DestinatinationDirectory", this.Name);
            DixDirectory.Create(destinatinationDirectory);

            // A failed create is only logged; the copy below still runs and the method can still
            // return 0.
            if (!Directory.Exists(destinatinationDirectory))
            {
                Trace.WriteLine("ApplicationDataInstaller could not create DestinatinationDirectory: " + destinatinationDirectory + ", continueing", this.Name);
            }

            Trace.WriteLine("ApplicationDataInstaller running", this.Name);

            Trace.WriteLine("ApplicationDataInstaller DataSourceDirectory exists: " + dataSourceDirectory, this.Name);
            DixDirectory.Copy(dataSourceDirectory, destinatinationDirectory);

            feedback.UpdateStatus(DIX.Text.Special.DataSuccessfullyInstalled);
            this.Data.InstallationDoneMessage = DIX.Text.Special.DataSuccessfullyInstalled;
            // With Content "Maps" and DataVersion "2.1" the message ends in "<display name>
            // <ApplicationData text>: Maps, 2.1"; with no Content it ends in ": , 2.1".
            this.Data.InstallationDoneMessage += ":\n\n" + ApplicationDisplayNames.GetApplicationDisplayName(applicationName) + " " + DIX.Text.Special.ApplicationData + ": " + dataContent + ", " + dataVersion;

            // The registry values are set only after the copy call has returned, so an exception
            // during the copy leaves them unwritten.
            ApplicationDataInstallationRegistry r = new ApplicationDataInstallationRegistry(applicationName);
            r.InstalledDataVersion = ApplicationDataInstallationRegistry.GetVersionFromString(dataVersion);
            r.InstalledDataContent = dataContent;
            r.SpecialDataInstaller = SpecialInstallerName;
            r.Close();

            return 0;
        }

        /// <summary>
        /// Returns the same constant that is stored as SpecialDataInstaller and used as the trace
        /// category.
        /// </summary>
        public override string Name
        {
            get { return SpecialInstallerName; }
        }
    }
}

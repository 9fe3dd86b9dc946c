/*
 * Imports measure data folders into an application's data directory, which lies two levels above
 * the component data directory. ApplicationName comes from the user interaction CustomParameters.
 * MyMeasureDataInstallationInfo.xml in the source Data folder lists Folder elements, and each must
 * carry a SubFolder child. Listed subfolders that already exist in the target are collected first.
 * In interactive mode the user must confirm with Yes before they are deleted. Then the whole
 * source is copied into the target, and the copied info file is removed there.
 */
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.States;
using TordeRio.Dix.Tools;
using TordeRio.TelveRix;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using TordeRio.Dix.InstallerApplication.Component.Errors;

namespace TordeRio.Dix.InstallerApplication.Special.Scope
{
    internal class MyMeasureDataInstaller : SpecialInstallerBase
    {
        public const string SpecialInstallerName = "MyMeasureDataInstaller";
        /// <summary>
        /// Filled on the first GetMeasureDataDirectory call and reused afterwards;
        /// InstallSpecialData later reads the field directly, so that call must come first.
        /// </summary>
        private string measureDataDirectory = null;

        public override int BeforeRunDialog(InstallerData data)
        {
            base.BeforeRunDialog(data);

            data.SpecialParameters.InstallFonts = false;

            return 0;
        }

        public override bool IsThereAnySpecialDataToInstall()
        {
            return true;
        }

        private string GetDataSourceDirectory()
        {
            return Globals.GetInstallationSourceSubDirectory("Data");
        }

        private string GetMeasureDataDirectory(string applicationName)
        {
            if (measureDataDirectory == null)
            {
                // For a component data path such as C:\X\Comp\Data\, the two ..\ steps lead to
                // C:\X\, and the application data subdirectory is appended and normalized; the
                // directory is created at once.
                measureDataDirectory = Path.GetFullPath(DIX.Component.Directories.ComponentData + @"..\..\" + DixDirectories.GetApplicationDataSubDirectory(applicationName));
                DixDirectory.Create(measureDataDirectory);
            }

            return measureDataDirectory;
        }
        public override int InstallSpecialData(ISpecialDataInstallation feedback)
        {
            string applicationNameKey = "ApplicationName";

            feedback.UpdateStatus(DIX.Text.States.InstallationOfApplicationDataInProgress);

            Trace.WriteLine("MyMeasureDataInstaller CustomParameters: " + this.Data.InstallerInfo.UserInteractions.CustomParameters, this.Name);

            CustomParameters customParameters = new CustomParameters(this.Data.InstallerInfo.UserInteractions.CustomParameters);
            if (!customParameters.ContainsKey(applicationNameKey))
            {
                Trace.WriteLine($"MyMeasureDataInstaller missing {applicationNameKey}= in CustomParameters", this.Name);
                return (int)TelveRixApplicationErrorCodes.MyMeasureDataInstallerMissingApplicationName;
            }

            string applicationName = customParameters[applicationNameKey];
            if (string.IsNullOrEmpty(applicationName))
            {
                Trace.WriteLine($"MyMeasureDataInstaller ApplicationName is empty", this.Name);
                return (int)TelveRixApplicationErrorCodes.MyMeasureDataInstallerApplicationNameIsEmpty;
            }

            // This call sets measureDataDirectory, which the folder checks and the copy below rely
            // on.
            string destinatinationDirectory = GetMeasureDataDirectory(applicationName);

            Trace.WriteLine("MyMeasureDataInstaller running", this.Name);

            string dataSourceDirectory = GetDataSourceDirectory();
            if (!Directory.Exists(dataSourceDirectory))
            {
                Trace.WriteLine("MyMeasureDataInstaller DataSourceDirectory does not exist: " + dataSourceDirectory, this.Name);
                return (int)TelveRixApplicationErrorCodes.MyMeasureDataInstallerDataSourceDirectoryDoesNotExist;
            }

            Trace.WriteLine("MyMeasureDataInstaller DataSourceDirectory exists: " + dataSourceDirectory, this.Name);

            string infoFileName = "MyMeasureDataInstallationInfo.xml";
            string infoFilePath = Path.Combine(dataSourceDirectory, infoFileName);

            if (!File.Exists(infoFilePath))
            {
                Trace.WriteLine("MyMeasureDataInstaller DataSourceDirectory does not exist: " + dataSourceDirectory, this.Name);
                return (int)TelveRixApplicationErrorCodes.MyMeasureDataInstallerXmlInfoFileDoesNotExist;
            }

            // Load throws on malformed XML, and nothing here catches it, so the exception reaches
            // the caller.
            XElement xmlRoot = XElement.Load(infoFilePath);
            if ((xmlRoot == null) || (xmlRoot.Name != "MyMeasureDataInstallationInfo"))
            {
                Trace.WriteLine($"MyMeasureDataInstaller MyMeasureDataInstallerXmlRootInvalid", this.Name);
                return (int)TelveRixApplicationErrorCodes.MyMeasureDataInstallerXmlRootInvalid;
            }

            List<string> directoriesToOverwrite = new List<string>();
            StringBuilder builder = new StringBuilder();

            // The first Folder without a SubFolder child aborts the run before anything is deleted
            // or copied.
            foreach (XElement folder in xmlRoot.Elements("Folder"))
            {
                Trace.WriteLine($"MyMeasureDataInstaller Importing folder: " + folder.Value, this.Name);

                XElement subFolderNode = folder.Element("SubFolder");
                if (subFolderNode == null)
                {
                    Trace.WriteLine($"MyMeasureDataInstaller invalid infofile no SubFolder tag", this.Name);
                    return (int)TelveRixApplicationErrorCodes.MyMeasureDataInstallerNoSubFolderTag;
                }

                string subFolder = subFolderNode.Value;
                // The SubFolder text is appended directly to the target path, so it is taken as
                // relative to that directory.
                string fullPath = measureDataDirectory + subFolder;

                if (Directory.Exists(fullPath))
                {
                    directoriesToOverwrite.Add(fullPath);
                    builder.AppendLine(fullPath);
                }
            }

            // check, if the installer can overwrite existing directories, if any
            if (Globals.UserInteractive && (builder.Length > 0))
            {
                string willBeDeletatedAndOverwritten = "\n" + DIX.Text.Special.WillBeDeletedAndOverwritten;

                string continueWithImport = DIX.Text.Special.ContinueWithImport;
                // Any answer other than Yes, including Cancel, returns 0 with a no-data-imported
                // status, and nothing is deleted or copied.
                if (System.Windows.Forms.MessageBox.Show($"{builder.ToString()} {willBeDeletatedAndOverwritten}.\n\n{continueWithImport}?", "Info", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                {
                    feedback.UpdateStatus(DIX.Text.Special.NoDataImported);
                    return 0;
                }
            }

            // Only the listed folders are cleared first; other existing content in the target is
            // merged with the copied files.
            foreach(string directory in directoriesToOverwrite)
            {
                DixDirectory.Delete(directory);
            }

            // The whole source is copied, including folders not listed in the info file and the
            // info file itself.
            DixDirectory.Copy(dataSourceDirectory, measureDataDirectory);

            // The info file stays in the source, so the package can be installed again; only its
            // copy in the data folder goes.
            DixFile.Delete(Path.Combine(measureDataDirectory, infoFileName));

            // Success is reported only after the copy and the info-file cleanup have finished.
            feedback.UpdateStatus(DIX.Text.Special.DataSuccessfullyImported);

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

/*
 * Installs a custom measure tree for one application and records where it went and which version
 * it is. The version is read from MeasureTreeInfo.xml in the source Data folder, and a missing or
 * broken file falls back to 0.0.0. ApplicationName comes from the user interaction
 * CustomParameters and must be present and non-empty. After that, the MeasureTree subfolder of the
 * application data directory below the install directory is deleted, recreated and filled from the
 * source. Its absolute path is then stored as CustomMeasureTreeDirectory in the application's
 * Scope settings key, and the data version is written to the application data installation
 * registry. Each failed check returns its own error code.
 */
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.States;
using TordeRio.Dix.Tools;
using TordeRio.TelveRix;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using TordeRio.Dix.InstallerApplication.Component.Errors;

namespace TordeRio.Dix.InstallerApplication.Special.Scope
{
    using Tools = TordeRio.Dix.Tools;
    internal class CustomMeasureTreeInstaller : SpecialInstallerBase
    {
        public const string SpecialInstallerName = "ScopeCustomMeasureTreeInstaller";

        /// <summary>
        /// Returned by every failure path of GetDataVersion, so the installation still records a
        /// version.
        /// </summary>
        private string UnknownDataVersion = "0.0.0"; // Version to use if the version is not determined, i.e. missing or corrupt data in any way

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

        /// <summary>
        /// The info file path is built by plain concatenation, so the file is found only when the
        /// source directory string already ends with a separator.
        /// </summary>
        protected string GetDataVersion()
        {
            string measureTreeVersion;
            string infoFileName = "MeasureTreeInfo.xml";
            string infoFilePath;
            try
            {
                infoFilePath = GetDataSourceDirectory() + infoFileName;
                if (!File.Exists(infoFilePath))
                {
                    Trace.WriteLine($"MeasureTreeInfo.xml file does not exist {infoFilePath}", this.Name);
                    return UnknownDataVersion;
                }

                // Load throws on an unreadable or malformed file; the catch below turns that into
                // the unknown version.
                XElement xmlRoot = XElement.Load(infoFilePath);
                if (xmlRoot == null)
                {
                    Trace.WriteLine($"MeasureTreeInfo.xml could not be loaded", this.Name);
                    return UnknownDataVersion;
                }
                // The root must be named MeasureTreeInfo without a namespace, with a Version
                // child, e.g. <MeasureTreeInfo><Version>1.2.3</Version></MeasureTreeInfo> yields
                // "1.2.3".
                if (xmlRoot.Name != "MeasureTreeInfo")
                {
                    Trace.WriteLine($"MeasureTreeInfo.xml does not contain MeasureTreeInfo root node", this.Name);
                    return UnknownDataVersion;
                }

                XElement versionNode = xmlRoot.Element("Version");
                if (versionNode == null)
                {
                    Trace.WriteLine($"MeasureTreeInfo.xml does not contain Version info", this.Name);
                    return UnknownDataVersion;
                }
                string version = versionNode.Value;
                if (string.IsNullOrEmpty(version))
                {
                    Trace.WriteLine($"MeasureTreeInfo.xml Version IsNullOrEmpty", this.Name);
                    return UnknownDataVersion;
                }
                Trace.WriteLine($"MeasureTreeInfo.xml {versionNode.Name}={version}", this.Name);
                measureTreeVersion = version;
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.Message, this.Name);
                return UnknownDataVersion;
            }
            return measureTreeVersion;
        }

        public override int InstallSpecialData(ISpecialDataInstallation feedback)
        {
            string applicationNameKey = "ApplicationName";
            // The version is read before any check, so it is ready for the registry step at the
            // end; a missing file only logs and gives "0.0.0".
            string dataVersion = GetDataVersion();

            feedback.UpdateStatus(DIX.Text.States.InstallationOfApplicationDataInProgress);

            Trace.WriteLine("CustomMeasureTreeInstaller CustomParameters: " + this.Data.InstallerInfo.UserInteractions.CustomParameters, this.Name);

            CustomParameters customParameters = new CustomParameters(this.Data.InstallerInfo.UserInteractions.CustomParameters);
            if (!customParameters.ContainsKey(applicationNameKey))
            {
                Trace.WriteLine($"CustomMeasureTreeInstaller missing {applicationNameKey}= in CustomParameters", this.Name);
                return (int)TelveRixApplicationErrorCodes.CustomMeasureTreeInstallerMissingApplicationName;
            }

            string applicationName = customParameters[applicationNameKey];
            if (string.IsNullOrEmpty(applicationName))
            {
                Trace.WriteLine($"CustomMeasureTreeInstaller ApplicationName is empty", this.Name);
                return (int)TelveRixApplicationErrorCodes.CustomMeasureTreeInstallerApplicationNameIsEmpty;
            }

            string applicationDataPath = DixDirectories.GetApplicationDataSubDirectory(applicationName);
            string subDirectoryName = "MeasureTree\\";
            // The path is still relative to the install directory and ends in MeasureTree\; it
            // becomes absolute when destDir is built.
            string destinatinationDirectory = applicationDataPath + @"" + subDirectoryName;
            Trace.WriteLine("CustomMeasureTreeInstaller running", this.Name);

            string dataSourceDirectory = GetDataSourceDirectory();
            if (!Directory.Exists(dataSourceDirectory))
            {
                Trace.WriteLine("CustomMeasureTreeInstaller DataSourceDirectory does not exist: " + dataSourceDirectory, this.Name);
                return (int)TelveRixApplicationErrorCodes.CustomMeasureTreeInstallerDataSourceDirectoryDoesNotExist;
            }
            Trace.WriteLine("CustomMeasureTreeInstaller DataSourceDirectory exists: " + dataSourceDirectory, this.Name);

            // This absolute path is both the copy target and the value written to the registry, so
            // the application finds the data where it was copied.
            string destDir = DixTools.AppendDirectorySeparator(Globals.Directories.GetInstallDirectory() + destinatinationDirectory);
            Trace.WriteLine("CustomMeasureTreeInstaller delete DestinatinationDirectory: " + destDir, this.Name);
            // Delete, create and copy run in this order so that only the new source files remain
            // in the folder.
            DixDirectory.Delete(destDir);


            Trace.WriteLine("CustomMeasureTreeInstaller create DestinatinationDirectory", this.Name);
            DixDirectory.Create(destDir);
            if (!Directory.Exists(destDir))
            {
                Trace.WriteLine("CustomMeasureTreeInstaller could not create DestinatinationDirectory: " + destDir + ", continueing", this.Name);
            }

            Trace.WriteLine("CustomMeasureTreeInstaller Copy Source to DestinatinationDirectory", this.Name);
            DixDirectory.Copy(dataSourceDirectory, destDir);
            Trace.WriteLine("CustomMeasureTreeInstaller Copy Source to DestinatinationDirectory finished", this.Name);

            string subKey = "Scope";
            string keyValueName = "CustomMeasureTreeDirectory";

            string fullName = DixRegistry.GetComponentSettingsKeyName(applicationName, subKey);
            Trace.WriteLine($"CustomMeasureTreeInstaller Set Registry key: {fullName}", this.Name);
            // If the key cannot be opened, the error code is returned after the data has already
            // been copied, so the files stay without a registry value or recorded version.
            Microsoft.Win32.RegistryKey key = DixRegistry.OpenComponentSettingsKeyName(applicationName, subKey, true /*writable*/);
            if (key == null)
            {
                Trace.WriteLine($"CustomMeasureTreeInstaller Error opening registry Key: {subKey}", this.Name);
                return (int)TelveRixApplicationErrorCodes.CustomMeasureTreeInstallerErrorOpeningRegistryKey;
            }
            key.SetValue(keyValueName, destDir);
            key.Close();

            // The version text, possibly the 0.0.0 fallback, is converted and stored as the
            // application's installed data version.
            Version version = TordeRio.Dix.Tools.Installer.Registry.ApplicationDataInstallationRegistry.GetVersionFromString(dataVersion);
            TordeRio.Dix.Tools.Installer.Registry.ApplicationDataInstallationRegistry registry = new Tools.Installer.Registry.ApplicationDataInstallationRegistry(applicationName);
            registry.InstalledDataVersion = version;
            registry.Close();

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

/*
 * Installs leakage test data: it reads a data version from LeakageTestDataInfo.xml in the
 * installation source's "Data" subdirectory and checks the ApplicationName custom parameter and
 * the source directory. It then takes the target directory from the application's "Scope"
 * component settings in the registry, writing a fixed default path when none is stored. It records
 * the data version under the "DataInstallation" settings key and replaces the target directory
 * with a copy of the source. BeforeRunDialog switches font installation off first. A missing
 * parameter, a missing source or an unopened key returns an error code before anything is deleted,
 * while a missing or malformed info file only yields UnknownDataVersion.
 */
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.States;
using TordeRio.Dix.Tools;
using TordeRio.TelveRix;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.XPath;
using System.Xml.Linq;
using TordeRio.Dix.InstallerApplication.Component.Errors;

namespace TordeRio.Dix.InstallerApplication.Special.Scope
{
    using Tools = TordeRio.Dix.Tools;
    /// <summary>
    /// Special class implementing the Special Installer interface to control
    /// the generic installer application based on the local user interaction.
    /// </summary>
    internal class LeakageTestDataInstaller : SpecialInstallerBase
    {
        /// <summary>
        /// Returned by Name, which every Trace.WriteLine call here uses as its category.
        /// </summary>
        public const string SpecialInstallerName = "ScopeLeakageTestDataInstaller";

        /// <summary>
        /// Fallback returned by GetDataVersion for every failure case; it is written to the
        /// registry like a real version, so the installation still goes ahead.
        /// </summary>
        private string UnknownDataVersion = "0.0.0";

        public override bool IsThereAnySpecialDataToInstall()
        {
            return true;
        }
        /// <summary>
        /// is called after called, but before the main dialog is run, so that the user Interaction can e.g. be preset
        /// is helpfull if certain SpecialParameters like extract of source files,
        /// should not be copied like fonts, because they e.g. may not be installed,
        /// because already installed by other toolkits
        /// </summary>
        public override int BeforeRunDialog(InstallerData data)
        {
            base.BeforeRunDialog(data);

            // Preset before the dialog runs, so the dialog starts with font installation disabled
            // for this installer.
            data.SpecialParameters.InstallFonts = false;

            return 0; // ERROR_SUCCESS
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
        /// Read the data version from LeakageTestDataInfo.xml in the data source directory.
        /// </summary>
        /// <returns>Version or UnknownDataVersion</returns>
        protected string GetDataVersion()
        {
            // Any exception, for example from XElement.Load on malformed XML, is traced and ends
            // in UnknownDataVersion instead of failing the installation.
            try
            {
                // The file name is appended with no separator, so this relies on
                // GetDataSourceDirectory returning a path that ends with one.
                string filename = GetDataSourceDirectory() + "LeakageTestDataInfo.xml";

                if (!File.Exists(filename))
                {
                    Trace.WriteLine("LeakageTestDataInfo.xml file does not exist " + filename, this.Name);
                    return UnknownDataVersion;
                }

                XElement xmlTree = XElement.Load(filename);

                if (xmlTree == null)
                {
                    Trace.WriteLine("LeakageTestDataInfo.xml could not be loaded", this.Name);
                    return UnknownDataVersion;
                }

                // The root element must be named LeakageTestDataInfo; for
                // <LeakageTestDataInfo><Version>2.3.0</Version></LeakageTestDataInfo> the method
                // returns "2.3.0".
                if (xmlTree.Name != "LeakageTestDataInfo")
                {
                    Trace.WriteLine("LeakageTestDataInfo.xml does not contain MeasureTreeInfo root node", this.Name);
                    return UnknownDataVersion;
                }

                var versionNode = xmlTree.Element("Version");

                if (versionNode == null)
                {
                    Trace.WriteLine("LeakageTestDataInfo.xml does not contain Version info", this.Name);
                    return UnknownDataVersion;
                }

                // Value joins all text inside the element, so an empty <Version/> gives "" and
                // falls back to UnknownDataVersion.
                string version = versionNode.Value;
                if (string.IsNullOrEmpty(version))
                {
                    Trace.WriteLine("LeakageTestDataInfo.xml Version IsNullOrEmpty", this.Name);
                    return UnknownDataVersion;
                }

                Trace.WriteLine("LeakageTestDataInfo.xml Version=" + version, this.Name);
                return version;
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message, this.Name);
            }

            return UnknownDataVersion;
        }

        /// <summary>
        /// SpecialParameters:
        /// 1) Copies Source Directory Content to TargetDirectory
        /// 2) Writes Version to Registry
        /// </summary>
        /// <param name="feedback"></param>
        /// <returns></returns>
        public override int InstallSpecialData(ISpecialDataInstallation feedback)
        {
            string ApplicationNameKey = "ApplicationName";

            // Read before any parameter check; whatever it returns, including the fallback, is
            // what gets stored under LeakageTestDataVersion.
            string DataVersion = GetDataVersion();

            feedback.UpdateStatus(DIX.Text.States.InstallationOfApplicationDataInProgress);

            Trace.WriteLine("LeakageTestDataInstaller CustomParameters: " + Data.InstallerInfo.UserInteractions.CustomParameters, this.Name);
            CustomParameters customParameters = new CustomParameters(Data.InstallerInfo.UserInteractions.CustomParameters);

            // Error codes: ApplicationName missing, empty, no source, registry key not opened
            // (the LeakageTestDataInstaller codes).
            if (customParameters.ContainsKey(ApplicationNameKey) == false)
            {
                Trace.WriteLine("LeakageTestDataInstaller missing ApplicationName= in CustomParameters", this.Name);
                return (int)TelveRixApplicationErrorCodes.LeakageTestDataInstallerMissingApplicationName;
            }

            string ApplicationName = customParameters[ApplicationNameKey];

            // A parameter given as "ApplicationName=" with no value passes the ContainsKey check
            // and is rejected here.
            if (string.IsNullOrEmpty(ApplicationName))
            {
                Trace.WriteLine("LeakageTestDataInstaller ApplicationName is empty", this.Name);
                return (int)TelveRixApplicationErrorCodes.LeakageTestDataInstallerApplicationNameIsEmpty;
            }

            Trace.WriteLine("LeakageTestDataInstaller running", this.Name);

            string SourceDirectory = GetDataSourceDirectory();

            // Checked before any registry write or delete, so a missing source leaves both the old
            // data and the registry values untouched.
            if (!Directory.Exists(SourceDirectory))
            {
                Trace.WriteLine("LeakageTestDataInstaller DataSourceDirectory does not exist: " + SourceDirectory, this.Name);
                return (int)TelveRixApplicationErrorCodes.LeakageTestDataInstallerDataSourceDirectoryDoesNotExist;
            }

            Trace.WriteLine("LeakageTestDataInstaller DataSourceDirectory exists: " + SourceDirectory, this.Name);


            string SubComponentName = "Scope";
            string SubkeySettings = "DataInstallation";
            string TargetPathLeakageTesterRegValue = "LeakageTestDirectory";
            string CurrentVersionTLeakageTesterRegValue = "LeakageTestDataVersion";

            // The key name is built only for the trace line below; the key itself is opened
            // separately.
            string ComponentSubkeyPath = Tools.DixRegistry.GetComponentSettingsKeyName(ApplicationName, SubComponentName);

            Trace.WriteLine("LeakageTestDataInstaller Set Registry key: " + ComponentSubkeyPath, this.Name);
            RegistryKey ComponentSettingsKey = DixRegistry.OpenComponentSettingsKeyName(ApplicationName, SubComponentName, true);

            if (ComponentSettingsKey == null)
            {
                Trace.WriteLine("LeakageTestDataInstaller Error opening registry Key: " + SubComponentName, this.Name);
                return (int)TelveRixApplicationErrorCodes.LeakageTestDataInstallerErrorOpeningRegistryKey;
            }

            // Target used when the Scope settings hold no LeakageTestDirectory value; it is then
            // written back, so later runs and the application read the same path.
            string PathToLeakageTestApplicationPath = "D:\\PiwisApps\\Messtechnik\\Dichtheit\\";

            if (ComponentSettingsKey.GetValue(TargetPathLeakageTesterRegValue) != null)
            {
                PathToLeakageTestApplicationPath = (string)ComponentSettingsKey.GetValue(TargetPathLeakageTesterRegValue);
            }
            else
            {
                // write default value, will be read by application intself
                ComponentSettingsKey.SetValue(TargetPathLeakageTesterRegValue, PathToLeakageTestApplicationPath);
            }

            // Closed before the second key is opened; the target path is already held in
            // PathToLeakageTestApplicationPath.
            ComponentSettingsKey.Close();

            // The version goes under a separate "DataInstallation" settings key and is stored
            // before the target directory is touched.
            RegistryKey DataInstallationKey = DixRegistry.OpenComponentSettingsKeyName(ApplicationName, SubkeySettings, true);

            if (DataInstallationKey == null)
            {
                Trace.WriteLine("LeakageTestDataInstaller Error opening registry Key: " + SubComponentName, this.Name);
                return (int)TelveRixApplicationErrorCodes.LeakageTestDataInstallerErrorOpeningRegistryKey;
            }
            
            DataInstallationKey.SetValue(CurrentVersionTLeakageTesterRegValue, DataVersion);
            DataInstallationKey.Close();

            string DestinatinationDirectory = PathToLeakageTestApplicationPath;


            Trace.WriteLine("LeakageTestDataInstaller delete DestinatinationDirectory: " + DestinatinationDirectory, this.Name);
            // The whole target is removed first, so files that are not in the source do not
            // survive, and the copy below leaves the target matching the source.
            DixDirectory.Delete(DestinatinationDirectory);

            Trace.WriteLine("LeakageTestDataInstaller create DestinatinationDirectory", this.Name);
            DixDirectory.Create(DestinatinationDirectory);

            if (!Directory.Exists(DestinatinationDirectory))
            {
                // A failed create is only traced; Copy still runs and the method still returns
                // success.
                Trace.WriteLine("LeakageTestDataInstaller could not create DestinatinationDirectory: " + DestinatinationDirectory + ", continueing", this.Name);
            }

            Trace.WriteLine("LeakageTestDataInstaller Copy Source to DestinatinationDirectory", this.Name);
            DixDirectory.Copy(SourceDirectory, DestinatinationDirectory);

            Trace.WriteLine("LeakageTestDataInstaller Copy Source to DestinatinationDirectory finished", this.Name);

            // Reached whatever the outcome of the copy, since nothing after the key writes is
            // checked.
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

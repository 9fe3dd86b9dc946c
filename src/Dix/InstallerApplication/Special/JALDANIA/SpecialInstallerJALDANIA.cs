using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Special.JALDANIA;
using TordeRio.Dix.InstallerApplicationCommon;
using TordeRio.Dix.InstallerApplication.Deinstaller.States;
using TordeRio.Dix.Special.JALDANIA;
using TordeRio.Dix.InstallerApplication.Component.Errors;


namespace TordeRio.Dix.InstallerApplication.Special.JALDANIA
{
    using Tools = TordeRio.Dix.Tools;
    /// <summary>
    /// Special class implementing the Special Installer interface to control
    /// the generic installer application based on the local user interaction.
    /// </summary>
    internal class SpecialInstallerJALDANIA : SpecialInstallerBase
    {
        /// <summary>
        /// Registry application name that this installer clears on start and whose component
        /// settings are reset on data deinstall; it is also the folder name removed under the
        /// install directory.
        /// </summary>
        private const string ApplicationName = "JALDANIA_Messtechnik_Application";
        private const string SpecialInstallerName = "SpecialInstallerJALDANIA";

        /// <summary>
        /// Writes the exit values into the JALDANIA registry when the installation ends; it is
        /// built once per installer instance.
        /// </summary>
        private PiwisTesterTools PiwisTools;
        /// <summary>
        /// Set only once AfterCheckForAdministrativeRights has run, so ExitInstallation touches the
        /// registry only for runs that got that far.
        /// </summary>
        private bool finalizeInstall;

        /// <summary>
        /// Create a new instance of SpecialInstaller
        /// </summary>
        public SpecialInstallerJALDANIA()
        {
            PiwisTools = new PiwisTesterTools(JALDANIARegistry.ApplicationInstaller, SpecialInstallerName);
        }

        /// <summary>
        /// Is called before RunDialog so that the user interaction can e.g. be preset.
        /// Is helpful if certain SpecialParameters like extract of source files
        /// should not be copied like fonts, because they e.g. may not be installed
        /// because already installed by other toolkits.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override int BeforeRunDialog(InstallerData data)
        {
            base.BeforeRunDialog(data);

            int status = 0; // ERROR_SUCCESS;

            // All three checks return the same code, so the log line below is the only hint of
            // which check failed; the source must be an existing file with the installer info
            // extension.
            if (String.IsNullOrEmpty(data.InstallationSource))
            {
                // installation source not known or empty
                status = (int)TelveRixApplicationErrorCodes.MissingDixinstFile;
            }
            else if (!data.InstallationSource.EndsWith("." + TelveRixInfo.TelveRixInfoFileExtension, StringComparison.InvariantCultureIgnoreCase))
            {
                status = (int)TelveRixApplicationErrorCodes.MissingDixinstFile;
            }
            else if (!File.Exists(data.InstallationSource))
            {
                status = (int)TelveRixApplicationErrorCodes.MissingDixinstFile;
            }

            Trace.WriteLine("BeforeRunDialog status=" + status, SpecialInstallerName);

            if (status != 0)
            {
                return status;
            }

            return 0; // ERROR_SUCCESS;
        }

        /// <summary>
        /// is called after called, but before the main dialog is run, so that the user Interaction can e.g. be preset
        /// is helpfull if certain SpecialParameters like extract of source files,
        /// should not be copied like fonts, because they e.g. may not be installed,
        /// because already installed by other toolkits
        /// </summary>
        public override void AfterCheckForAdministrativeRights(InstallerData data)
        {
            try
            {
                // Set before the registry work, so the exit values are still written even if the
                // following calls throw.
                finalizeInstall = true;
                PiwisTools.InitializeJALDANIARegistry("JALDANIA_Messtechnik");

                // The version is written before the old registry entries are cleaned;
                // ExitInstallation clears it again if the run fails.
                InitializeMeasurementSoftwareVersion();
                CleanCurrentlyInstalledJALDANIAApplicationRegistry();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message, SpecialInstallerName);
            }

        }


        /// <summary>
        /// is called by call of button InstallApplications
        /// is called after it was checked that Installer has administrative rights.
        /// It is used to remove installation of the JALDANIA programmes, before
        /// installing the new version.
        /// </summary>
        /// <param name="data"></param>
        public override void BeforeBeginInstall(InstallerData data)
        {
            // Old directories are removed first, then the logging directory is created, so
            // deleting the old install cannot remove a freshly made log folder.
            RemoveCurrentlyInstalledJALDANIAApplication();
            Globals.Directories.CreateApplicationLoggingDirectory();
        }

        public override void DeinstallApplicationsDataCompleted(DeinstallerData data)
        {
            // Data deinstall clears the data version and empties the Scope
            // CustomMeasureTreeDirectory value; if the component key is missing, only the version
            // is reset.
            JALDANIARegistry.MeasurementDataVersion = "";

            // reset the CustomMeasureTreeDirectory in registry
            string ComponentName  = "Scope";
            string CustomMeasureTreeDirectoryRegKey = "CustomMeasureTreeDirectory";

            string SubkeyPath = Tools.DixRegistry.GetComponentSettingsKeyName( ApplicationName, ComponentName);

            Trace.WriteLine("CustomMeasureTreeInstaller Set Registry key: " + SubkeyPath, Name);
            RegistryKey ComponentKey = Tools.DixRegistry.OpenComponentSettingsKeyName( ApplicationName, ComponentName, true);
            if ( ComponentKey != null)
            {
                ComponentKey.SetValue(CustomMeasureTreeDirectoryRegKey, "");
                ComponentKey.Close();
            }
        }

        public override void DeinstallApplicationsCompleted(DeinstallerData data)
        {
            JALDANIARegistry.MeasurementSoftwareVersion = "";
        }

        /// <summary>
        /// Inform that installation will be aborted with return code, if retCode != 0,
        /// otherwise installation has completed successfully.
        /// </summary>
        /// <param name="retCode">Exit code which will be returned to calling process</param>
        public override void ExitInstallation(int retCode)
        {
            if (finalizeInstall)
            {
                PiwisTools.SetExitValuesInJALDANIARegistry(retCode);

                // A nonzero exit code means failure, so the version written at start is cleared
                // and no half-installed version is left recorded.
                if (retCode != 0)
                {
                    // delete JALDANIARegistry.MeasurementSoftwareVersion, because installation was not successfull
                    JALDANIARegistry.MeasurementSoftwareVersion = "";
                }
            }
        }


        /// <summary>
        /// initialize registry variable MeasurementSoftwareVersion
        /// </summary>
        private void InitializeMeasurementSoftwareVersion()
        {
            JALDANIARegistry.MeasurementSoftwareVersion = "1.0.1";
            Trace.WriteLine("JALDANIARegistry.MeasurementSoftwareVersion = 1.0.1", SpecialInstallerName);
        }


        /// <summary>
        /// Remove currently installed old JALDANIA_Messtechnik_Application.
        /// This is performed before installing a new version.
        /// </summary>
        private void RemoveCurrentlyInstalledJALDANIAApplication()
        {
            Trace.WriteLine("Removing currently installed JALDANIA_Messtechnik_Application", SpecialInstallerName);

            string BaseInstallDir = Tools.DixTools.AppendDirectorySeparator(Globals.Directories.GetDefaultInstallDirectory());
            List<string> DirectoriesToRemove = new List<string>();
            // Each directory is deleted on its own, so a failure on one is traced and the other is
            // still tried.
            DirectoriesToRemove.Add(BaseInstallDir + "AllApplications\\");
            DirectoriesToRemove.Add(BaseInstallDir + "JALDANIA_Messtechnik_Application\\");

            foreach (var Dir in DirectoriesToRemove)
            {
                try
                {
                    Trace.WriteLine("Removing app directory: " + Dir, SpecialInstallerName);
                    Tools.DixDirectory.Delete(Dir);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.Message, SpecialInstallerName);
                }
            }
        }

        private void CleanCurrentlyInstalledJALDANIAApplicationRegistry()
        {
            // Deinstall application
            TordeRio.Dix.Tools.Installer.Registry.ApplicationInstallationRegistry DeinstallationRegistry =
                new Tools.Installer.Registry.ApplicationInstallationRegistry(ApplicationName);

            Trace.WriteLine("Removing Installer Registry entries of application: JALDANIA_Messtechnik_Application", "DixDeinstaller");
            DeinstallationRegistry.DeinstallApplication();
        }






        #region Override InstallerBase Methods

        /// <summary>
        /// If false, then the installer application will not show any console output and returns successfully "!= 0".
        /// This flag e.g. depends on sub parameters of mode Justart: "-onlyTouchFonts" or "-onlyListFonts"
        /// </summary>
        /// <returns>Yes or No</returns>
        public override string GetUserInteractiveMode()
        {
            // Returned as a string, not a bool, as the base signature requires.
            return "false";
        }

        /// <summary>
        /// Name of Special Installer, which e.g. can be written into log file
        /// </summary>
        public override string Name
        {
            get { return SpecialInstallerName; }
        }
        /// <summary>
        /// If false, installer GUI is Not Visible.
        /// In this case the specil installer has to control installation.
        /// </summary>
        public override bool InstallerVisible
        {
            get { return false; }
        }
        /// <summary>
        /// If false then only Deinstallation, but no Selection of Installation Changes possible
        /// </summary>
        public override bool DeinstallerSelectInstallationChanges
        {
            get { return false; }
        }

        #endregion Override InstallerBase Methods

    }
}

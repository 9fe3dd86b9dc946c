using System;
using System.Diagnostics;
using TordeRio.Dix.InstallerApplication;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Deinstaller.States;
using TordeRio.Dix.Special.QUAVANIA;
using TordeRio.Dix.Tools.Installer.Registry;

namespace TordeRio.Dix.InstallerApplication.Special.QUAVANIA
{
    /// <summary>
    /// Special class implementing the Special Installer interface to control
    /// the generic installer application based on the local user interaction.
    /// </summary>
    internal class SpecialInstallerQUAVANIA : SpecialInstallerBase
    {
        private const string SpecialInstallerName = "SpecialInstallerQUAVANIA";

        private bool finalizeInstall;


        /// <summary>
        /// Create a new instance of SpecialInstaller
        /// </summary>
        public SpecialInstallerQUAVANIA()
        {
        }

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
                // Marks that the exit code must be written on exit; the stored exit code is
                // cleared so a value from an earlier run cannot remain.
                finalizeInstall = true;
                QUAVANIARegistry.InstallationExitCode = "";
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message, SpecialInstallerName);
            }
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
                // Write Installation ExitCode into registry
                QUAVANIARegistry.InstallationExitCode = "0x" + retCode.ToString("X8");

                // On failure the version is cleared; nothing in this class sets it.
                if (retCode != 0)
                {
                    // delete QUAVANIARegistry.MeasurementSoftwareVersion, because installation was not successfull
                    QUAVANIARegistry.MeasurementSoftwareVersion = "";
                }
            }
        }









    }
}

/*
 * Overrides installer settings when a forced configuration is present and then settles the
 * user-interactive mode. The public entry point first looks up the forced configuration in
 * data.DixConfigurations. For one of two recognized names it applies a fixed preset that turns off
 * prompts and driver installation, turns on SQL Server preparation and killing of running
 * applications, and pins network-drive settings to a fixed path. It then reads the
 * user-interactive mode from Globals.SpecialInstaller, but only when the sfx command-line option
 * is present. Both steps write into the same InstallerData, and the second runs last, so its
 * interactive setting replaces any the preset made.
 */
using TordeRio.Dix.InstallerApplicationCommon;
using Trace = System.Diagnostics.Trace;

namespace TordeRio.Dix.InstallerApplication.Data
{
    /// <summary>
    /// Diese Klasse prüft ob über den Registry-Key
    /// "DixConfiguration" ein forcierter
    /// Modus ausgelesen wurde. Die "forcierten" Einstellungen
    /// werden in die @see("InstallerData") Klasse geschrieben.
    /// </summary>
    class ForcedDixConfigurationParameters
    {
        /// <summary>
        /// This preset differs from the Garritec one only in InstallFonts, which is false here.
        /// </summary>
        private static void ApplyForcedSoldarelParameters(InstallerData data)
        {
            Trace.WriteLine("ApplyForcedSoldarelParameters", "TelveRix");

            /// Automatisches Setup und kein Fenster im Modus Forced
            data.InstallerInfo.UserInteractions.InstallDeviceDrivers = false;
            data.InstallerInfo.UserInteractions.PrepareSQLServer = true;
            data.InstallerInfo.UserInteractions.AskUserForContinuingInstallation = false;
            data.InstallerInfo.UserInteractions.KillRunningDixApplications = true;
            data.InstallerInfo.UserInteractions.CloseDixApplications = false;
            data.InstallerInfo.UserInteractions.InstallationDone = false;
            // Auf C:\Daten\SELRIREN einstellen
            data.SpecialParameters.ConvertNetworkDriveSettingsToFixedPath = true;
            data.SpecialParameters.ForcedNetworkDriveSettingsPath = @"C:\Daten\SELRIREN";

            data.SpecialParameters.InstallFonts = false;

            // With the sfx option present the preset also turns off interactive mode.
            // ApplyUserInteractiveRegistryKey runs afterwards and sets the mode again.
            if (Globals.CommandLine.sfxOption.OptionAvailable)
            {
                data.SetUserInteractive(false);
            }
        }

        private static void ApplyForcedGarritecParameters(InstallerData data)
        {
            Trace.WriteLine("ApplyForcedGarritecParameters", "TelveRix");

            /// Automatisches Setup und kein Fenster im Modus Forced
            data.InstallerInfo.UserInteractions.InstallDeviceDrivers = false;
            data.InstallerInfo.UserInteractions.PrepareSQLServer = true;
            data.InstallerInfo.UserInteractions.AskUserForContinuingInstallation = false;
            data.InstallerInfo.UserInteractions.KillRunningDixApplications = true;
            data.InstallerInfo.UserInteractions.CloseDixApplications = false;
            data.InstallerInfo.UserInteractions.InstallationDone = false;
            // Auf C:\Daten\SELRIREN einstellen
            data.SpecialParameters.ConvertNetworkDriveSettingsToFixedPath = true;
            data.SpecialParameters.ForcedNetworkDriveSettingsPath = @"C:\Daten\SELRIREN";

            data.SpecialParameters.InstallFonts = true;

            if (Globals.CommandLine.sfxOption.OptionAvailable)
            {
                data.SetUserInteractive(false);
            }
        }

        private static void ApplyDixConfigurationRegistryKey(InstallerData data)
        {
            // A null result means no forced mode, and the method returns without changing data.
            TelveRixInfoDixConfiguration forcedConf = data.DixConfigurations.GetForcedDixConfiguration();

            if (forcedConf == null)
            {
                Trace.WriteLine("No forced DixConfiguration found", "TelveRix");
                return;
            }

            // The name is upper-cased before matching, so letter case is ignored. Any other name
            // is only traced and changes nothing.
            switch (forcedConf.Name.ToUpper())
            {
                case "SOLDAREL":
                    ApplyForcedSoldarelParameters(data);
                    break;
                case "XENTRYMT":
                    ApplyForcedGarritecParameters(data);
                    break;
                default:
                    Trace.WriteLine("Unsupported forced DixConfiguration found: " + forcedConf.Name, "TelveRix");
                    break;
            }
        }

        private static void ApplyUserInteractiveRegistryKey(InstallerData data)
        {
            // Without the sfx option neither data nor Globals.UserInteractive is touched here.
            if (!Globals.CommandLine.sfxOption.OptionAvailable)
            {
                Trace.WriteLine("No Sfx so we skip logik", "ApplyUserInteractiveRegistryKey");
                return;
            }

            // Only the strings "true" and "false", in any letter case, count as a decision. Any
            // other value falls through to the Globals.UserInteractive default below.
            var userInteractiveRegField = Globals.SpecialInstaller.GetUserInteractiveMode();

            bool final = false;
            bool userInteractive = false;

            switch (userInteractiveRegField.ToLower())
            {
                case "true":
                    userInteractive = true;
                    final = true;
                    break;
                case "false":
                    userInteractive = false;
                    final = true;
                    break;
            }

            // Trace: a value of "false" while Globals.UserInteractive is true sets both data and
            // the global to false. A value of "true" while the global is false still ends
            // non-interactive, because a false global takes precedence.
            if (final)
            {
                if (!Globals.UserInteractive)
                {
                    // Keine Registry angegeben im cmd
                    // Dann Forcierter modus
                    Trace.WriteLine("data.SetUserInteractive to false", "ApplyUserInteractiveRegistryKey");
                    data.SetUserInteractive(false);
                }
                else
                {
                    data.SetUserInteractive(userInteractive);
                    // The global changes only in this branch, so later reads of
                    // Globals.UserInteractive see the value read from the key.
                    Globals.UserInteractive = userInteractive;
                    Trace.WriteLine("data.SetUserInteractive to " + userInteractive.ToString(), "ApplyUserInteractiveRegistryKey");
                }

                return;
            }

            // No decisive value was read, so data takes the current global setting.
            Trace.WriteLine("data.SetUserInteractive to " + Globals.UserInteractive.ToString(), "ApplyUserInteractiveRegistryKey");
            data.SetUserInteractive(Globals.UserInteractive);
        }

        /// <summary>
        /// Prüft ob im Mode "Forced" sind.
        /// Setzt die Daten über die dix config genommenen settings.
        /// </summary>
        /// <param name="data">Die Installer-Daten.</param>
        public static void ApplyForcedDixConfigurationParameters(InstallerData data)
        {
            // The preset must run first so the user-interactive step can replace the
            // SetUserInteractive(false) the preset may have made.
            ApplyDixConfigurationRegistryKey(data);
            ApplyUserInteractiveRegistryKey(data);
        }
    }
}

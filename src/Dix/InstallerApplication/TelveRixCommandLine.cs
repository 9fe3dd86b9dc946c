/*
 * Declares the TelveRix command-line options by registering each one with the DixCommandLine base
 * in the constructor, and keeps the returned handles in public fields for callers to read. Some
 * options carry values, while others are boolean flags with defaults. Globals.CommandLine creates
 * a single shared instance on first use.
 */
using System;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.CommandLine;

namespace TordeRio.Dix.InstallerApplication
{
    class TelveRixCommandLine : DixCommandLine
    {
        /// <summary>
        /// Each field holds the handle that AddOption or AddBooleanOption returned, and callers
        /// query these handles after the command line is processed.
        /// </summary>
        public DixCommandLineOption registerApplicationExtensionOption;
        public DixCommandLineOption applicationOption;
        public DixCommandLineOption unregisterApplicationExtensionOption;
        public DixCommandLineOption deinstallOption;
        public DixCommandLineOption deinstallDataOption;
        public DixCommandLineOption installDixToolsOption;
        public DixCommandLineOption sfxOption;
        public DixCommandLineOption languageOption;
        public DixCommandLineOption traceErrorTableOption;
        public DixCommandLineOption writeErrorInfoOption;
        public DixCommandLineOption bootstrapInstall;
        public DixCommandLineOption testTelveRixReturnCode;

        public DixCommandLineOption installationFolderOption;
        public DixCommandLineOption loggingFolderOption;
        public DixCommandLineOption configurationFileOption;
        public DixCommandLineOption removeLoggingFilesOption;
        public DixCommandLineOption userInteractiveOption;
        public DixCommandLineOption installerVisibleOption;
        public DixCommandLineOption addToAppsAndFeaturesOption;
        public DixCommandLineOption addDeinstallLinkOption;
        

        public TelveRixCommandLine()
            : base()
        {
            registerApplicationExtensionOption = AddOption("registerae");
            applicationOption = AddOption("application");
            unregisterApplicationExtensionOption = AddOption("unregisterae");
            // The second argument is the flag's default. Here it is false, as it is for every
            // boolean option except userinteractive and installervisible.
            deinstallOption = AddBooleanOption("deinstall", false);
            deinstallDataOption = AddBooleanOption("deinstalldata", false);
            installDixToolsOption = AddBooleanOption("installtodixtools", false);
            sfxOption = AddBooleanOption("sfx", false);
            languageOption = AddOption("language");
            traceErrorTableOption = AddBooleanOption("traceerrors", false);
            writeErrorInfoOption = AddBooleanOption("writeerrorinfo", false);
            // bootstrapinstall and testtelverixreturncode are registered as value options, not
            // flags, even though their names read like switches.
            bootstrapInstall = AddOption("bootstrapinstall");
            testTelveRixReturnCode = AddOption("testtelverixreturncode");

            // These names are written in mixed case but registered lowercased, so
            // "InstallationFolder" is registered as "installationfolder", matching the
            // all-lowercase names above.
            installationFolderOption = AddOption("InstallationFolder".ToLowerInvariant());
            loggingFolderOption = AddOption("LoggingFolder".ToLowerInvariant());
            configurationFileOption = AddOption("ConfigurationFile".ToLowerInvariant());
            removeLoggingFilesOption = AddBooleanOption("RemoveLoggingFiles".ToLowerInvariant(), false);
            // Only userinteractive and installervisible default to true, so they stay enabled
            // unless explicitly turned off.
            userInteractiveOption = AddBooleanOption("UserInteractive".ToLowerInvariant(), true);
            installerVisibleOption = AddBooleanOption("InstallerVisible".ToLowerInvariant(), true);
            addToAppsAndFeaturesOption = AddBooleanOption("AddToAppsAndFeatures".ToLowerInvariant(), false);
            addDeinstallLinkOption = AddBooleanOption("AddDeinstallLink".ToLowerInvariant(), false);
        }
    }
}

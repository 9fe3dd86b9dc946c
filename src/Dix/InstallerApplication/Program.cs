/*
 * Parses the command line, sets up the shared globals, logging and text language, then tests the
 * switches in a fixed order and runs the first flow that applies. The error and diagnostic
 * switches, deinstall, tool registration and the bootstrap copy all return before any install
 * preparation, so only the last path reaches the install wizard on the default TelveRixInfo file.
 * Both wizards run through FormMain.RunStateMachine, which returns the wizard data's
 * InstallationStatus once the message loop ends. The parameter XML error is reported only after
 * logging is running, so it lands in the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.IO;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Component.Text;
using TordeRio.Dix.InstallerApplication.Installer;
using TordeRio.Dix.InstallerApplication.Special.CustomInstaller;
using TordeRio.Dix.InstallerApplication.Deinstaller;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Deinstaller.States;
using TordeRio.Dix.InstallerApplication.Registry;
using TordeRio.Dix.InstallerApplication.States;
using TordeRio.Dix.InstallerApplication.Tools;
using TordeRio.Dix.Log;
using TordeRio.Dix.Tools;

[assembly: AssemblyVersion("2.0" + InstallerBuildConstants.Build)]
[assembly: AssemblyTitle("TelveRix")]
[assembly: InternalsVisibleTo("TelveRix.Tests")]

namespace TordeRio.Dix.InstallerApplication
{
    /// <summary>
    /// The start of TelveRix.exe: reads the command line and runs the flow its switches name; the
    /// exit code is the flow's result (a TelveRixApplicationErrorCodes value).
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            return Run(args);
        }

        internal static int Run(string[] args)
        {
            TelveRixCommandLine commandLine = Globals.CommandLine;
            // This first parse is needed just to learn whether -configurationfile is given; the
            // list is parsed again below on the same object.
            commandLine.Parse(args);
            // The switches of a -configurationfile parameter XML count as given before the command line's own.
            TelveRixApplicationErrorCodes parameterXmlStatus = TelveRixApplicationErrorCodes.Ok;
            if (commandLine.configurationFileOption.OptionAvailable)
            {
                List<string> parameterXmlArguments;
                // The failure status is kept rather than returned here, so that the context,
                // logging and language are set up first and the error can be traced.
                parameterXmlStatus = CustomInstallerContext.ReadParameterXml(commandLine.configurationFileOption.Parameter, out parameterXmlArguments);
                commandLine.Parse(parameterXmlArguments.Concat(args).ToArray());
            }
            // Must come before StartLogging, which reads this context's LoggingDirStatus, and
            // before anything asks it for InstallationFolder.
            CustomInstallerContext.Current = new CustomInstallerContext(commandLine);
            // Environment.UserInteractive is false under Mono, so the switch decides.
            Globals.UserInteractive = commandLine.userInteractiveOption.Value;
            // The version comes from the assembly attribute, "2.0" followed by
            // InstallerBuildConstants.Build.
            Globals.TelveRixVersion = Assembly.GetExecutingAssembly().GetName().Version;
            StartLogging(commandLine);
            EmbeddedResourceTextStore.SelectLanguage(commandLine.languageOption.Parameter);
            Trace.WriteLine("TelveRix " + Globals.TelveRixVersion + " started: " + string.Join(" ", args), "TelveRix");

            if (parameterXmlStatus != TelveRixApplicationErrorCodes.Ok)
            {
                Trace.WriteLine("ERROR: " + parameterXmlStatus + ": " + commandLine.configurationFileOption.Parameter, "TelveRix");
                return (int)parameterXmlStatus;
            }
            // The given number is returned as the exit code without running any flow.
            if (commandLine.testTelveRixReturnCode.OptionAvailable)
            {
                return int.Parse(commandLine.testTelveRixReturnCode.Parameter);
            }
            // When both switches are given, -deinstalldata wins.
            if (commandLine.deinstallOption.Value || commandLine.deinstallDataOption.Value)
            {
                return RunDeinstaller(commandLine.deinstallDataOption.Value ? DeinstallerMode.DeinstallData : DeinstallerMode.Deinstall, commandLine);
            }
            if (commandLine.traceErrorTableOption.Value)
            {
                DIX.Component.ErrorTable.TraceErrorTable();
                return 0;
            }
            if (commandLine.writeErrorInfoOption.Value)
            {
                DIX.Component.ErrorTable.WriteErrorInfo(Globals.GetTelveRixTempPath() + "TelveRixErrorInfo.xml");
                return 0;
            }
            // Checked only after the deinstall and error-table switches, so those still run when
            // the tool version check fails.
            if (!DixToolApplication.CheckDixToolVersion())
            {
                return (int)TelveRixApplicationErrorCodes.ERR_TELVERIX_VERSION;
            }
            if (commandLine.installDixToolsOption.Value)
            {
                DixToolApplication.CopyApplicationToDeveloperServer();
                return 0;
            }
            if (commandLine.registerApplicationExtensionOption.OptionAvailable)
            {
                // The second argument picks the direction: true registers here, false unregisters
                // below.
                return (int)ApplicationExtensionInstaller.Register(commandLine.registerApplicationExtensionOption.Parameter, true);
            }
            if (commandLine.unregisterApplicationExtensionOption.OptionAvailable)
            {
                return (int)ApplicationExtensionInstaller.Register(commandLine.unregisterApplicationExtensionOption.Parameter, false);
            }
            if (commandLine.bootstrapInstall.OptionAvailable)
            {
                return BootstrapInstaller.Install(commandLine.bootstrapInstall.Parameter);
            }
            // Tested only here, after every other switch, so a folder switch without a folder
            // blocks only the install paths.
            if (CustomInstallerContext.Current.CommandLineStatus != TelveRixApplicationErrorCodes.Ok)
            {
                Trace.WriteLine("ERROR: " + CustomInstallerContext.Current.CommandLineStatus + ": -installationfolder/-loggingfolder without a folder", "TelveRix");
                return (int)CustomInstallerContext.Current.CommandLineStatus;
            }
            // Any status other than Ok from the special preparation becomes the exit code and the
            // wizard is not started.
            TelveRixApplicationErrorCodes customStatus = CustomInstallerContext.Current.PrepareInstallation();
            if (customStatus != TelveRixApplicationErrorCodes.Ok)
            {
                return (int)customStatus;
            }
            return RunInstaller(Globals.GetDefaultTelveRixInfoPath());
        }

        /// <summary>
        /// No switch, -sfx: the install wizard on the given TelveRixInfo file in the main window (hidden,
        /// and then without pages, with -installervisible=false or by the special installer); the exit
        /// code is its InstallationStatus, which the special installer's ExitInstallation gets too.
        /// </summary>
        internal static int RunInstaller(string installationSource)
        {
            Globals.TelveRixInfoFile = installationSource;
            InstallerData data = new InstallerData(installationSource);
            // The window is shown only when both the switch and the special installer allow it.
            data.InstallerVisible = Globals.CommandLine.installerVisibleOption.Value && Globals.SpecialInstaller.InstallerVisible;
            if (!data.InstallerVisible)
            {
                // With the GUI hidden the special installer controls the installation: no page or
                // message waits for input.
                Globals.UserInteractive = false;
                data.SetUserInteractive(false);
            }
            int status = FormMain.RunStateMachine(mainForm =>
            {
                // Set inside the callback because the main window, and so its handle, exists only
                // once RunStateMachine has created it.
                data.TelveRixWindowHandleString = new WindowWrapper(mainForm.Handle).ToString();
                return new SMDixInstaller(data);
            }, data.InstallerVisible, () => data.InstallationStatus);
            // The status is traced as eight hex digits, so 1 appears as 0x00000001.
            Trace.WriteLine("Installation finished, status: 0x" + status.ToString("X8"), "TelveRix");
            // The same status that becomes the exit code is stored in the installer registry and
            // then handed to the special installer.
            InstallerRegistry.SetInstallerLastError(status);
            Globals.SpecialInstaller.ExitInstallation(status);
            return status;
        }

        /// <summary>
        /// -deinstall, -deinstalldata: the deinstall wizard in the main window (hidden with
        /// -installervisible=false); the exit code is the wizard's InstallationStatus.
        /// </summary>
        private static int RunDeinstaller(DeinstallerMode mode, TelveRixCommandLine commandLine)
        {
            DeinstallerData data = new DeinstallerData(mode);
            // Unlike the installer, only the switch decides; the special installer's
            // InstallerVisible is not consulted here.
            data.DeinstallerVisible = commandLine.installerVisibleOption.Value;
            return FormMain.RunStateMachine(mainForm =>
            {
                data.MainForm = mainForm;
                return new SMDixDeinstaller(data);
            }, data.DeinstallerVisible, () => data.InstallationStatus);
        }

        /// <summary>
        /// Starts the trace log file &lt;folder&gt;/TelveRix&lt;yyyy.MM.dd&gt;.log in the -loggingfolder folder,
        /// else in the installer's logging folder; then tells the special classes that logging runs.
        /// </summary>
        private static void StartLogging(TelveRixCommandLine commandLine)
        {
            string loggingFolder = commandLine.loggingFolderOption.Parameter;
            // The -loggingfolder value is kept only when the context found that folder to exist;
            // in every other case the directories class supplies the logging folder.
            if (CustomInstallerContext.Current.LoggingDirStatus != CustomLoggingDirStatus.CustomLoggingDirExists)
            {
                loggingFolder = Globals.Directories.GetInstallLoggingDirectory("TelveRix");
            }
            // A separator is appended so the listener gets a folder path ending in one, as the
            // other directory helpers return.
            DixTraceListener.LogDirectory = DixTools.AppendDirectorySeparator(loggingFolder);
            DixTraceListener.LogFilePrefix = "TelveRix";
            DixTraceListener.Start();
            // The directories and special installer are told only after Start, so anything they
            // trace goes into the new log file.
            Globals.Directories.InstallerStartedAndLoggingInitialized();
            Globals.SpecialInstaller.InstallerStartedAndLoggingInitialized();
        }
    }
}

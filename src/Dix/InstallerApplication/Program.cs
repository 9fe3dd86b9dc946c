using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.IO;
using TordeRio.Dix.InstallerApplication.Component.Text;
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
            commandLine.Parse(args);
            // Environment.UserInteractive is false under Mono, so the switch decides.
            Globals.UserInteractive = commandLine.userInteractiveOption.Value;
            Globals.TelveRixVersion = Assembly.GetExecutingAssembly().GetName().Version;
            StartLogging(commandLine);
            EmbeddedResourceTextStore.SelectLanguage(commandLine.languageOption.Parameter);
            Trace.WriteLine("TelveRix " + Globals.TelveRixVersion + " started: " + string.Join(" ", args), "TelveRix");

            if (commandLine.testTelveRixReturnCode.OptionAvailable)
            {
                return int.Parse(commandLine.testTelveRixReturnCode.Parameter);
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
            return 0;
        }

        /// <summary>
        /// Starts the trace log file &lt;folder&gt;/TelveRix&lt;yyyy.MM.dd&gt;.log in the -loggingfolder folder,
        /// else in the installer's logging folder; then tells the special classes that logging runs.
        /// </summary>
        private static void StartLogging(TelveRixCommandLine commandLine)
        {
            string loggingFolder = commandLine.loggingFolderOption.Parameter;
            if (loggingFolder.Length == 0)
            {
                loggingFolder = Globals.Directories.GetInstallLoggingDirectory("TelveRix");
            }
            DixTraceListener.LogDirectory = DixTools.AppendDirectorySeparator(loggingFolder);
            DixTraceListener.LogFilePrefix = "TelveRix";
            DixTraceListener.Start();
            Globals.Directories.InstallerStartedAndLoggingInitialized();
            Globals.SpecialInstaller.InstallerStartedAndLoggingInitialized();
        }
    }
}

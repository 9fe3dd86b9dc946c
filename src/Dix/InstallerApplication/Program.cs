using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.IO;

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
            TelveRixCommandLine commandLine = new TelveRixCommandLine();
            commandLine.Parse(args);
            Trace.WriteLine("TelveRix " + Assembly.GetExecutingAssembly().GetName().Version + " started: " + string.Join(" ", args), "TelveRix");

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
                // The TelveRix temp folder (Globals.GetTelveRixTempPath).
                DIX.Component.ErrorTable.WriteErrorInfo(Path.Combine(Path.Combine(Path.GetTempPath(), "TelveRix"), "TelveRixErrorInfo.xml"));
                return 0;
            }
            return 0;
        }
    }
}

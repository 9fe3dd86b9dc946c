using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Diagnostics;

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
            return 0;
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication.Installer
{
    /// <summary>
    /// -bootstrapinstall=&lt;value&gt;: copies TelveRix's folder to the TelveRix temp folder and runs the
    /// bootstrap installer from there with the value as its argument; the result is its exit code.
    /// </summary>
    class BootstrapInstaller
    {
        public static int Install(string value)
        {
            try
            {
                string exeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string tempDir = Globals.GetTelveRixTempPath();
                // beside TelveRix.exe first: a copy an earlier run left in the temp folder does not count
                if (!File.Exists(Path.Combine(exeDir, Globals.DixBootstrapInstallerExeName)))
                    throw new FileNotFoundException("The bootstrap installer is not beside TelveRix.exe.", Globals.DixBootstrapInstallerExeName);
                Trace.WriteLine("Copying " + exeDir + " to " + tempDir, "BootstrapInstaller");
                DixDirectory.Copy(exeDir, tempDir);

                Process process = new Process();
                process.StartInfo.FileName = tempDir + Globals.DixBootstrapInstallerExeName;
                process.StartInfo.Arguments = "\"" + value + "\"";
                process.StartInfo.UseShellExecute = false;
                Trace.WriteLine(process.StartInfo.FileName + " " + process.StartInfo.Arguments, "BootstrapInstaller");
                process.Start();
                process.WaitForExit();
                Trace.WriteLine("Bootstrap installer finished, status: " + process.ExitCode, "BootstrapInstaller");
                return process.ExitCode;
            }
            catch (Exception e)
            {
                DixTrace.WriteException(e, "BootstrapInstaller");
                return (int)TelveRixApplicationErrorCodes.ERR_EXCEPTION;
            }
        }
    }
}

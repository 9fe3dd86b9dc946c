/*
 * Runs the driver package installer executable from the application directory, either to install
 * every INF file in a directory or to uninstall one INF file. On 64-bit systems it uses the 64-bit
 * executable. Both public methods build a command line and pass it to one shared routine. That
 * routine starts the process without a window, traces its output and error lines under the
 * "DPInst" category, waits until it exits and returns its exit code.
 */
using System;
using System.Runtime.InteropServices;

using System.Diagnostics;
using System.IO;
using Microsoft.Win32.SafeHandles;

using System.Security.Permissions;

namespace TordeRio.Dix.Packages
{
    [ComVisible(false)]
    public class DPInst
    {

        /// <summary>
        /// Holds the installer process started most recently; each install or uninstall call
        /// replaces it.
        /// </summary>
        private Process process;

        private void TraceProcessOutput()
        {
            string s = process.StandardError.ReadLine();
            if ((s != null) && (s.Length > 0))
            {
                Trace.WriteLine(s, "DPInst");
            }
            s = process.StandardOutput.ReadLine();
            if ((s != null) && (s.Length > 0))
            {
                Trace.WriteLine(s, "DPInst");

            }
        }

        public int DriverPackageUninstall( string  infFile )
        {
            Trace.WriteLine("Uninstall Driver Package: " + infFile, "DPInst");
            // The INF path is wrapped in quotes so that a path containing spaces stays a single
            // argument.
            string para = "/sw /sa /c /u \"" + infFile + "\"";
            return DriverPackageInstallIntern( para);
        }
        public int DriverPackageInstall( string directoryWithInfFiles )
        {
            Trace.WriteLine("Install Driver all inf Files from Directory: " + directoryWithInfFiles, "DPInst");
            string para = "/sa /c /sw /path \"" + directoryWithInfFiles + "\"";
            return DriverPackageInstallIntern(para);
  
        }

        private int DriverPackageInstallIntern( string par )
        {
             string dpInstFile = DIX.Application.Directories.Application + "dpinst.exe";
            if( Tools.DixTools.Is64Bit())
                dpInstFile = DIX.Application.Directories.Application +"dpinst64.exe";

             Trace.WriteLine(dpInstFile + " " + par, "DPInst");
            // set up and start the driver package installer
            process = new Process();
            process.StartInfo.FileName = dpInstFile;
            process.StartInfo.Arguments = par;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.CreateNoWindow = true;
            // The asynchronous line reads require UseShellExecute false and both streams
            // redirected, and BeginOutputReadLine and BeginErrorReadLine must come after Start.
            // Reading both streams while waiting keeps the child process from stalling on a full
            // pipe.
            process.EnableRaisingEvents = true;
            process.OutputDataReceived += new DataReceivedEventHandler(process_OutputDataReceived);
            process.ErrorDataReceived += new DataReceivedEventHandler(process_ErrorDataReceived);
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            process.WaitForExit();

            // The exit code is traced in decimal and in hex, so 256 is shown as "256 (100)".
            Trace.WriteLine(String.Format("DPInst status: {0} ({1})", process.ExitCode.ToString(), process.ExitCode.ToString("X")), "DPInst");

            return process.ExitCode;
        }

        private void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            // A null Data marks the end of the stream and is ignored.
            if (e.Data == null)
                return;
            Trace.WriteLine(e.Data, "DPInst");

        }

        private void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data == null)
                return;
            Trace.WriteLine(e.Data, "DPInst");
        }
    } // Class
} // NameSpace

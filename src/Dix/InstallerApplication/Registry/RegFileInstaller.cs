/*
 * Imports .reg files shipped as embedded resources. Each file is extracted to the temp folder and
 * passed to regedit.exe in silent mode; its output and error lines are traced and its exit code is
 * returned.
 */
namespace TordeRio.Dix.InstallerApplication.Registry
{
    using System.IO;
    using System.Diagnostics;
    using System.Windows.Forms;
    using MsTrace = System.Diagnostics.Trace;
    using Microsoft.Win32;
    using TordeRio.Dix.Tools;
    
    
    internal class RegFileInstaller
    {
        /// <summary>
        /// Imports the files in a fixed order and stops at the first nonzero exit code, which it
        /// returns. A result of 0 means both imports succeeded.
        /// </summary>
        public static int InstallAllRegFiles()
        {
            var installer = new RegFileInstaller();
            var error     = installer.InstallRegFile("DixDriverSignerRootCertificate.reg");
            if (error == 0)
                error = installer.InstallRegFile("AlwaysTrustTordeRioDriver.reg");
            return error;
        }

        /////////////////////////////////////////////////////////////////////

        public int InstallRegFile(string nameOfRegFile)
        {
            // The resource name is the dotted prefix plus the file name. The quotes around the
            // path keep a temp path with spaces as one argument.
            var filePath = DixResources.GetEmbeddedResourceAsFile("TordeRio.Dix.InstallerApplication.Registry.RegFiles." + nameOfRegFile, Path.GetTempPath());

            var fileName   = "regedit.exe";
            var argumnents = "/s \"" + filePath + "\"";
            
            MsTrace.WriteLine(fileName + " " + argumnents, "TelveRix");
            
            // Redirecting output and error needs UseShellExecute set to false, and CreateNoWindow
            // keeps the console hidden.
            var process = new Process
            {
                StartInfo =
                {
                    FileName               = fileName,
                    Arguments              = argumnents,
                    UseShellExecute        = false,
                    RedirectStandardError  = true,
                    RedirectStandardOutput = true,
                    CreateNoWindow         = true
                }
            };
            process.EnableRaisingEvents = true;
            process.OutputDataReceived += proc_OutputDataReceived;
            process.ErrorDataReceived  += proc_ErrorDataReceived;
            process.Start();
            // Both streams are read asynchronously, so neither pipe can fill and stall regedit.
            // The parameterless WaitForExit also waits for those reads to finish.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            process.WaitForExit();
            if (process.ExitCode == 0)
                MsTrace.WriteLine("RegEdit sucessful: " + nameOfRegFile, "TelveRix");
            else
                MsTrace.WriteLine("RegEdit failed: " + process.ExitCode + ", " + nameOfRegFile, "TelveRix");
            return process.ExitCode;
        }
        /////////////////////////////////////////////////////////////////////

        void proc_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            // A null Data marks the end of the stream and is not traced.
            if (e.Data == null) 
                return;
            MsTrace.WriteLine(e.Data, "RegEdit");
        }
        /////////////////////////////////////////////////////////////////////
        
        private void proc_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Standard output lines go to the same RegEdit trace category as the error lines.
            if (e.Data == null) 
                return;
            MsTrace.WriteLine(e.Data, "RegEdit");
        }
        /////////////////////////////////////////////////////////////////////
    }
}

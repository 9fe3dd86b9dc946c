/*
 * Starts external programs and returns their Process objects. App and Notepad start an executable
 * directly, without the shell. InternetExplorer and Explorer use shell execution, so the shell
 * locates the program. The editor launcher tries the install folder recorded in the registry, then
 * a fixed folder, and finally falls back to Notepad.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace TordeRio.Dix.Tools
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Launch {

        /// <summary>
        /// Errors from Start, such as a missing executable, reach the caller here.
        /// </summary>
        public static Process App(string app, string args) {
            Process prc = new Process();
            prc.EnableRaisingEvents = false;
            prc.StartInfo.FileName = app;
            prc.StartInfo.UseShellExecute = false;
            prc.StartInfo.Arguments = args;
            prc.StartInfo.RedirectStandardOutput = false;
            prc.Start();
            return prc;
        }

        public static Process NotepadPlusPlus(string args) {
            try {
                // A null value name reads the key's default value, and a missing key yields null.
                string modulPath = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Notepad++", null, null);
                if (modulPath != null) {
                    modulPath = Path.Combine(modulPath, @"Notepad++.exe");
                    if (File.Exists(modulPath))
                        return Process.Start(modulPath, args);
                }
                modulPath = @"C:\Program Files\Notepad++";
                modulPath = Path.Combine(modulPath, @"Notepad++.exe");
                if (File.Exists(modulPath))
                    return Process.Start(modulPath, args);
                return App("Notepad.exe", args);
            }
            catch (Exception ex) {
                // Any failure while locating or starting an editor, including one from the Notepad
                // fallback, is logged under "Log" and the method returns null instead of throwing.
                Trace.WriteLine(ex.Message, "Log");
            }
            return null;
        }

        public static Process Notepad(string args) {
            return App("Notepad.exe", args);
        }

        public static Process InternetExplorer(string args) {
            Process prc = new Process();
            prc.EnableRaisingEvents = false;
            prc.StartInfo.FileName = "iexplore.exe";
            prc.StartInfo.UseShellExecute = true;
            prc.StartInfo.Arguments = args;
            prc.StartInfo.RedirectStandardOutput = false;
            prc.Start();
            return prc;
        }

        public static Process Explorer(string args) {
            Process prc = new Process();
            prc.EnableRaisingEvents = false;
            prc.StartInfo.FileName = "explorer.exe";
            prc.StartInfo.UseShellExecute = true;
            prc.StartInfo.Arguments = args;
            prc.StartInfo.RedirectStandardOutput = false;
            prc.Start();
            return prc;
        }
    }
}

/*
 * Finds other running processes whose names mark them as Dix applications, or devenv when asked,
 * and then reports or terminates them. GetRunningDixProcesses holds the name rules.
 * GetRunningDixApplications turns its result into display names, CheckRunningDixApplications
 * builds a prompt listing those names, and KillRunningDixProcesses terminates each matched
 * process. Every public method enumerates the process table again through GetRunningDixProcesses,
 * so each result reflects the moment of the call.
 */
namespace TordeRio.Dix.InstallerApplication.Processes
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using TordeRio.Dix.Tools;

    internal class DixProcesses
    {
        /// <summary>
        /// Returns true with an empty msg when nothing is running. Otherwise msg is the prompt
        /// string followed by each name on its own indented line, and the result is false. For
        /// example, names A and B give prompt + "\n    A\n    B".
        /// </summary>
        public static bool CheckRunningDixApplications(out string msg, out bool allNamesFromWindowTitle, bool trace, bool closeVisualStudio)

        {
            msg = "";
            var list = GetRunningDixApplications(out allNamesFromWindowTitle, trace, closeVisualStudio);
            
            if (list.Count == 0)
                return true;

            msg = DIX.Text.States.PleaseCloseAllRunningDixApplications;
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var item in list)
            {
                msg += "\n    " + item;
            }
            return false;
        }    
        /////////////////////////////////////////////////////////////////////

        public static List<Process> GetRunningDixProcesses(bool trace, bool closeVisualStudio)
        {
            // Compares lower-cased process names against fixed rules. The rules are OR-ed, so any
            // one match adds the process.
            var list        = new List<Process>();
            var processlist = Process.GetProcesses();
            var current     = Process.GetCurrentProcess();

            foreach (var process in processlist)
            {
                // Skipping this process by Id keeps the caller from ever listing or killing
                // itself.
                if (process.Id == current.Id) 
                    continue;

                var  addProcess = false;

                // A name with this prefix is included unless it is one of the excluded names
                // below. The continue there also skips the later rules, so an excluded name is
                // never added even if another rule would match it.
                if (process.ProcessName.ToLower().StartsWith("torderio.dix"))
                {
                    //Exclude running installer from the list!
                    if ((process.ProcessName.ToLower() == "torderio.dix.telverixapplicationmain.vshost.exe") ||
                        (process.ProcessName.ToLower() == "torderio.dix.telverixapplicationmain.exe") ||
                        (process.ProcessName.ToLower() == "torderio.dix.telverixapplicationmain") ||
                        (process.ProcessName.ToLower() == "torderio.dix.dixbuilderapplicationmain.exe") ||
                        (process.ProcessName.ToLower() == "torderio.dix.dixbuilderapplicationmain") ||
                        (process.ProcessName.ToLower() == "torderio.dix.dixbuilderapplicationmain.vshost.exe") ||
                        (process.ProcessName.ToLower() == "torderio.dix.dixbuilderapplicationmain.vshost") ||
                        (process.ProcessName.ToLower().Contains("torderio.dix.cdsbootloader")) ||
                        (process.ProcessName.ToLower().EndsWith("torderio.dix.installerservice")))
                        continue;

                    addProcess = true;
                }

                // A name that contains dix.exe, equals dix, or equals devenv when
                // closeVisualStudio is set is added even without the prefix.
                if (process.ProcessName.ToLower().Contains("dix.exe"))
                    addProcess = true;

                if (process.ProcessName.ToLower() == "dix")
                    addProcess = true;

                if (closeVisualStudio && (process.ProcessName.ToLower() == "devenv"))
                    addProcess = true;

                if (addProcess)
                {
                    list.Add(process);
                    // With trace on, every inspected process is logged under the same category,
                    // and matched ones carry a different prefix.
                    if (trace) Trace.WriteLine("Running DSS process: " + process.ProcessName, "StateCloseAllDixApplications");
                }
                else
                {
                    if (trace) Trace.WriteLine("Running process: " + process.ProcessName, "StateCloseAllDixApplications");
                }
            }

            return list;
        }
        /////////////////////////////////////////////////////////////////////

        public static List<String> GetRunningDixApplications(out bool allNamesFromWindowTitle, bool trace, bool closeVisualStudio)
        {
            // Starts true and turns false once any process has an empty MainWindowTitle and falls
            // back to its ProcessName. With no processes it stays true.
            allNamesFromWindowTitle = true;
            var list = new List<string>();

            var processes = GetRunningDixProcesses(trace, closeVisualStudio);
           foreach (var process in processes)
           {
               var name = process.MainWindowTitle;
               if (name.Length == 0)
               {
                   allNamesFromWindowTitle = false;
                   name = process.ProcessName;
               }
               list.Add(name);
           }
            // Distinct drops repeated names with a case-sensitive comparison, so two instances
            // that share a title appear once.
            return list.Distinct().ToList();
        }        
        /////////////////////////////////////////////////////////////////////

        public static void KillRunningDixProcesses(bool closeVisualStudio)
        {
            // Always traces the match decisions, because it passes true regardless of the caller.
            var processes = GetRunningDixProcesses(true, closeVisualStudio);
            foreach (var process in processes)
            {
                // Each kill is wrapped on its own. A process that cannot be killed, for example
                // one that has already exited, is logged and the loop moves on to the rest.
                try
                {
                    Trace.WriteLine(String.Format("Killing DixProcess '{0}'", process.ProcessName), "StateKillRunningDixApplications");
                    process.Kill();
                    // Kill does not wait for the process to end. The 300 ms pause, taken after
                    // both success and failure, spaces the terminations apart.
                    Thread.Sleep(300);              
                }
                catch (Exception exception)
                {
                    DixTrace.WriteException(exception, "StateKillRunningDixApplications");
                    Thread.Sleep(300);              
                }
            }
        }
        /////////////////////////////////////////////////////////////////////
    }
}

/*
 * In an interactive run, waits until no other DSS process is running before the deinstallation
 * goes on. Detection scans every process on the machine by its lower-cased name, and the protected
 * helpers are shared with StateKillRunningDixApplications. Enter checks once and proceeds at once
 * when nothing is found. Otherwise it lists the running applications with Next disabled, and
 * UpdateState rechecks on each second tick, advancing by itself as soon as the list is empty.
 * Non-interactive runs pass straight through.
 */
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.InstallerApplication.Deinstaller.Forms;
using TordeRio.Dix.State;
using TordeRio.Dix.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.States
{
  class StateCloseAllDixApplications : DixState
  {
    private DeinstallerData data;

    public  StateCloseAllDixApplications(DeinstallerData data)
    {
      this.data = data;
      ActiveForm = typeof(TordeRio.Dix.InstallerApplication.Deinstaller.Forms.FormMessage);
    }

    /// <summary>
    /// Returns true with an empty message when nothing is running. Otherwise it builds a heading
    /// and then one indented line per application, so two entries give the heading, a blank line
    /// and the two names.
    /// </summary>
    private bool CheckRunningDixApplications(out String msg)
    {
      msg = "";
      var runningDixApplications = GetRunningDixApplications();
      if (runningDixApplications.Count ==0)
      {
        return true;
      }
      msg = "Bitte beenden Sie alle laufenden DSS Anwendungen:\n";      
      foreach (var d in runningDixApplications)
      {
          msg += "\n    " + d;
      }
      return false;
    }
    protected List<String> GetRunningDixApplications()
    {
      var list = new List<string>();
      foreach (var p in GetRunningDixProcesses(true))
      {
        // A process without a main window has an empty title, so its process name is listed
        // instead.
        var mainWindowTitle = p.MainWindowTitle;
        if (mainWindowTitle.Length == 0)
        {
          mainWindowTitle = p.ProcessName;
        }
        list.Add(mainWindowTitle);
      }
      return list;
    }
    /// <summary>
    /// Always leaves out the current process. A process counts when its name starts with the
    /// torderio.dix prefix and is none of the excluded builder or installer service names, when it
    /// contains dix.exe, or when it equals dix. For example, TordeRio.Dix.InstallerService is
    /// skipped without being traced, while a process named Dix is added. With trace set, every
    /// other process is written to the trace and marked as DSS or not.
    /// </summary>
    protected List<Process> GetRunningDixProcesses(bool trace)
    {
      var list = new List<Process>();
      var processes = Process.GetProcesses();
      var thisProcess = Process.GetCurrentProcess();
      foreach (var p in processes)
      {
        if (p.Id == thisProcess.Id)
        {
          continue;
        }
        var isDixApplicationProcess = false;
        if (p.ProcessName.ToLower().StartsWith("torderio.dix"))
        {
          if 
            ( p.ProcessName.ToLower() == "torderio.dix.dixbuilderapplicationmain.exe" 
            || p.ProcessName.ToLower() == "torderio.dix.dixbuilderapplicationmain.vshost.exe"
            || p.ProcessName.ToLower() == "torderio.dix.dixbuilderapplicationmain.vshost"
            || p.ProcessName.ToLower().EndsWith("torderio.dix.installerservice")
            )
          {
            continue;
          }
          isDixApplicationProcess = true;
        }
        if (p.ProcessName.ToLower().Contains("dix.exe"))
        {
          isDixApplicationProcess = true;
        }
        if (p.ProcessName.ToLower() == "dix")
        {
          isDixApplicationProcess = true;
        }
        if (isDixApplicationProcess)
        {
          list.Add(p);
          if (trace)
          {
            Trace.WriteLine("Running DSS process: " + p.ProcessName, "StateCloseAllDixApplications");
          }
        }
        else
        {
          if (trace)
          {
            Trace.WriteLine("Running process: " + p.ProcessName, "StateCloseAllDixApplications");
          }
        }
      }
      return list;
    }

    public override DixState Enter()
    {
      // Coming back from the next state, this screen is skipped instead of checking again.
      if (StateCalling == StateNext)
      {
        return SkipState();
      }

      if (!data.UserInteractive)
      {
        return StateNext;
      }

      Forms.Caption.Text = DIX.Text.States.CloseDixApplicationsCaption;

      var msg = "";
      if (CheckRunningDixApplications(out msg))
      {
        return StateNext;
      }

      Forms.Messages[0].Text = msg;
      Forms.Data = data;
      Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
      Forms.SoftKeys.Next.Enabled = false;
      return base.Enter();
    }

    public override DixState UpdateState(UpdateStateArgs args)
    {
      // The process scan runs only on a second tick, not on every update.
      if (StateTimer.SecTick)
      {
        var msg = "";
        if (CheckRunningDixApplications(out msg))
        {
          return StateNext;
        }
        // The message is rewritten on each tick, so an application that has been closed drops off
        // the list.
        Forms.Messages[0].Text = msg;
      }

      return CheckSoftKeys();
    }
  }
}

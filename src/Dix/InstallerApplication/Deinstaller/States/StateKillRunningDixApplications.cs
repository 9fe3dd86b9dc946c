/*
 * Non-interactive counterpart of the closing prompt. It reuses the inherited process scan and
 * kills every DSS process it finds, since no user can be asked to close them.
 */
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.Tools;
using System;
using System.Diagnostics;
using System.Threading;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.States
{
  class StateKillRunningDixApplications : StateCloseAllDixApplications
  {
    private DeinstallerData data;

    public StateKillRunningDixApplications(DeinstallerData data) : base(data)
    {
      this.data = data;
    }

    private void KillRunningDixProcesses()
    {
      // Each process is killed in turn, with a 300 ms pause after every attempt; a failed kill is
      // traced and the loop goes on with the next process.
      foreach (var p in GetRunningDixProcesses(true))
      {
        try
        {
          Trace.WriteLine(String.Format("Killing DixProcess '{0}'", p.ProcessName), "StateKillRunningDixApplications");
          p.Kill();
          System.Threading.Thread.Sleep(300);
        }
        catch(Exception exc)
        {
          DixTrace.WriteException(exc, "StateKillRunningDixApplications");
          System.Threading.Thread.Sleep(300);
        }
      }
    }

    public override TordeRio.Dix.State.DixState Enter()
    {
      if (StateCalling == StateNext)
      {
        return SkipState();
      }
      // Interactive runs leave the processes alone and move on.
      if (data.UserInteractive)
      {
        return StateNext;
      }
      KillRunningDixProcesses();
      return StateNext;
    }

    public override TordeRio.Dix.State.DixState UpdateState(UpdateStateArgs args)
    {
      // The base update runs for its side effects, but this state always returns itself.
      base.UpdateState(args);
      return this;
    }
  }
}

/*
 * Removes the selected application data on a background thread when data.Mode is DeinstallData,
 * and passes straight through in any other mode. It locks every soft key and runs a
 * DixApplicationDataDeinstaller, built once in the constructor, inside a new BackgroundWorker.
 * Each update shows whose data is being removed, read from the deinstaller's
 * CurrentApplicationDisplayName. When the worker finishes, the handler records an exception as
 * ERR_EXCEPTION or else calls the special installer's data-completion hook, then executes Next.
 */
using TordeRio.Dix.Data;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.InstallerApplication.Deinstaller.Forms;
using TordeRio.Dix.State;
using TordeRio.Dix.Tools;
using System.ComponentModel;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.States
{
  class StateDeinstallApplicationsData : DixState
  {
    private DeinstallerData data;
    private DixApplicationDataDeinstaller deinstaller;

    public StateDeinstallApplicationsData(DeinstallerData data)
    {
      this.data = data;
      ActiveForm = typeof(FormDeinstallApplications);
      deinstaller = new DixApplicationDataDeinstaller();
    }

    public override DixState Enter()
    {
      if (data.Mode != DeinstallerMode.DeinstallData)
      {
        return StateNext;
      }
      Forms.Clear();
      Forms.Data = data;
      Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
      Forms.SoftKeys.Next.Enabled = false;
      Forms.SoftKeys.Prev.Enabled = false;
      // With every soft key disabled, the user cannot interrupt the run.
      Forms.SoftKeys.Esc.Enabled = false;
      Forms.Caption.Text = DIX.Text.States.DeinstallDixApplicationsCaption;
      var installerThread = new BackgroundWorker();
      installerThread.DoWork += new DoWorkEventHandler(installerThread_DoWork);
      installerThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(installerThread_RunWorkerCompleted);
      installerThread.RunWorkerAsync();
      return base.Enter();
    }

    void installerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // A failure ends the run with ERR_EXCEPTION, as the install states report theirs.
      if (e.Error != null)
      {
        DixTrace.WriteException(e.Error, "StateDeinstallApplicationsData");
        data.ReportError(TelveRixApplicationErrorCodes.ERR_EXCEPTION);
      }
      else
      {
        // Reached only when DoWork ended without an exception.
        Globals.SpecialInstaller.DeinstallApplicationsDataCompleted(data);
      }
      // Executed in both branches, after either the error report or the hook.
      Command.Execute("Next");
    }

    void installerThread_DoWork(object sender, DoWorkEventArgs e)
    {
      deinstaller.Deinstall(data);
    }

    public override DixState UpdateState(UpdateStateArgs args)
    {
      var prog = DIX.Text.States.DeinstallationOfApplicationInProgress + " " + deinstaller.CurrentApplicationDisplayName;
      Forms.Messages[0].Text = prog;
      return CheckSoftKeys();
    }
  }
}

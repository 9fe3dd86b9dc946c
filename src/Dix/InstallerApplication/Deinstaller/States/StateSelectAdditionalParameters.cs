/*
 * Lets the user change additional parameters; the one applied here is whether the DSS manager
 * starts automatically. Enter routes to StateCoreApplicationNotInstallated when no core
 * application is installed, and otherwise shows the form. On Next, UpdateState writes or removes
 * the SELRIRENDiXManager autostart entry according to data.AutostartDixManager and then moves to
 * StateNext. Esc goes to StateEsc, and other keys go through CheckSoftKeys.
 */
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Deinstaller.Forms;
using TordeRio.Dix.InstallerApplication.Installer;
using TordeRio.Dix.Interfaces.Application;
using TordeRio.Dix.State;
using TordeRio.Dix.Tools;
using System.Diagnostics;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.States
{
  class StateSelectAdditionalParameters : DixState
  {
    /// <summary>
    /// Set from outside. Enter returns it as is, so the state machine receives null when it was
    /// never set.
    /// </summary>
    public DixState StateCoreApplicationNotInstallated;
    private DeinstallerData data;

    public StateSelectAdditionalParameters(DeinstallerData data)
    {
      this.data = data;
      ActiveForm = typeof(FormSelectAdditionalParameters);
    }

    public override DixState Enter()
    {
      Trace.WriteLine("Selecting AdditionalParameters", "StateSelectAdditionalParameters");
      if (!data.IsCoreApplicationInstalled())
      {
        Trace.WriteLine("Skipping StateSelectAdditionalParameters cause no Core Application is installed", "StateSelectAdditionalParameters");
        return StateCoreApplicationNotInstallated;
      }

      Forms.Clear();
      Forms.Caption.Text = DIX.Text.States.CaptionSelectAdditionalParameters;
      Forms.Data = data;
      Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
      Forms.SoftKeys.Next.Enabled = true;
      // Back is offered only when a previous state has been wired.
      Forms.SoftKeys.Prev.Enabled = StatePrev != null;
      Forms.SoftKeys.Esc.Enabled = true;
      return base.Enter();
    }

    private void CheckApplicationAutostart()
    {
      if (data.AutostartDixManager)
      {
        // Looks up the installed core application so that its executable path becomes the
        // autostart target.
        var info = new InstalledApplicationInfo(DixApplicationNames.CoreApplication);
        if (info == null)
        {
          return;
        }
        var app = info.GetApplicationExePath();
        Trace.Write("Autostart turned on: " + app, "ApplicationInstaller");
        AutostartInstaller.SetAutostartKey("SELRIRENDiXManager", app);
      }
      else
      {
        Trace.Write("Autostart turned off", "ApplicationInstaller");
        // Turning the option off removes the entry under the same name that is used when setting
        // it.
        AutostartInstaller.RemoveAutostartKey("SELRIRENDiXManager");
      }
    }

    public override DixState UpdateState(UpdateStateArgs args)
    {
      if (Command.Value == "Next")
      {
        // The autostart choice takes effect only on Next; Esc leaves without applying it.
        CheckApplicationAutostart();
        return StateNext;
      }
      if (Command.Value == "Esc")
      {
        return StateEsc;
      }
      return CheckSoftKeys();
    }
  }
}

/*
 * Entry choice of the deinstaller. It decides whether the run changes the manager autostart,
 * removes application data or deinstalls applications, and sets data.Mode to match, which later
 * states test. The three target states are public fields wired from outside. Non-interactive runs
 * are routed by data.SelectedInstallationChange at once, while interactive runs collect infos,
 * show the form and are routed on Next.
 */
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.InstallerApplication.Deinstaller.Forms;
using TordeRio.Dix.State;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.States
{
  class StateSelectInstallationChanges : DixState
  {
    public DixState StateDixManagerAutostart;
    public DixState StateDeinstallApplications;
    public DixState StateDeinstallData;
    private DeinstallerData data;

    public StateSelectInstallationChanges(DeinstallerData data)
    {
      this.data = data;
      ActiveForm = typeof(FormSelectInstallationChanges);
    }

    public override DixState Enter()
    {
      if (!data.UserInteractive)
      {
        return GetNextState();
      }

      // When the special installer turns this choice off, the run goes straight to deinstalling
      // applications and data.Mode is left as it is.
      if (!Globals.SpecialInstaller.DeinstallerSelectInstallationChanges)
      {
        return StateDeinstallApplications;
      }

      data.CollectInfos();
      Forms.Clear();
      Forms.Data = data;
      Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
      Forms.SoftKeys.Next.Enabled = true;
      Forms.SoftKeys.Prev.Enabled = false;
      Forms.SoftKeys.Esc.Enabled = true;
      Forms.Caption.Text = DIX.Text.States.SelectInstallationChanges;
      return base.Enter();
    }

    private DixState GetNextState()
    {
      // DeinstallData sets Mode to DeinstallData, and any value other than the two named cases
      // sets Mode to Deinstall; the autostart choice leaves Mode untouched.
      switch(data.SelectedInstallationChange)
      {
        case SelectedInstallationChange.DixManagerAutostart:
          return StateDixManagerAutostart;
        case SelectedInstallationChange.DeinstallData:
          data.Mode = DeinstallerMode.DeinstallData;
          return StateDeinstallData;
        default:
          data.Mode = DeinstallerMode.Deinstall;
          return StateDeinstallApplications;
      }
    }

    public override DixState UpdateState(UpdateStateArgs args)
    {
      if (Command.Value == "Next")
      {
        return GetNextState();
      }
      return CheckSoftKeys();
    }
  }
}

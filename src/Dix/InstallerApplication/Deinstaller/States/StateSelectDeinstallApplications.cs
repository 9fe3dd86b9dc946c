/*
 * Lets an interactive user choose which applications to deinstall, only in Deinstall mode. It is
 * passed over in non-interactive runs, in other modes, or when the special installer turns this
 * choice off. Enter reloads the list for the current mode before showing the form. UpdateState
 * keeps Next enabled only while at least one application is selected.
 */
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.InstallerApplication.Deinstaller.Forms;
using TordeRio.Dix.State;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.States
{
  class StateSelectDeinstallApplications : DixState
  {
    private DeinstallerData data;

    public StateSelectDeinstallApplications(DeinstallerData data)
    {
      this.data = data;
      ActiveForm = typeof(FormSelectDeinstallApplications);
    }

    public override DixState Enter()
    {
      if (!data.UserInteractive || data.Mode!= DeinstallerMode.Deinstall)
      {
        return StateNext;
      }

      // When a special installer turns this selection off, the state moves on without reloading
      // the list.
      if (Globals.SpecialInstaller.DeinstallerSelectDeinstallApplications == false)
        return StateNext;

      // Called on every entry, before the form reads the data: the list is the one of the mode chosen.
      data.InitializeData(data.Mode);
      Forms.Clear();
      Forms.Caption.Text = DIX.Text.States.DeinstallDixApplicationsCaption;
      Forms.Data = data;
      Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
      Forms.SoftKeys.Next.Enabled = true;
      Forms.SoftKeys.Prev.Enabled = StatePrev != null;
      Forms.SoftKeys.Esc.Enabled = true;
      return base.Enter();
    }

    public override DixState UpdateState(UpdateStateArgs args)
    {
      // Rechecked on every update, so Next follows the current selection.
      Forms.SoftKeys.Next.Enabled = data.IsAnyApplicationSelected();
      return CheckSoftKeys();
    }
  }
}

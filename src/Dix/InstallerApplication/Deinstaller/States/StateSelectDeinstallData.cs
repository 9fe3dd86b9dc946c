/*
 * Lets an interactive user choose which application data to remove, only in DeinstallData mode;
 * all other runs pass on to StateNext. Enter reloads the data list for that mode on every entry,
 * before the form reads it.
 */
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.InstallerApplication.Deinstaller.Forms;
using TordeRio.Dix.State;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.States
{
  class StateSelectDeinstallData : DixState
  {
    private DeinstallerData data;

    public StateSelectDeinstallData(DeinstallerData data)
    {
      this.data = data;
      ActiveForm = typeof(FormSelectDeinstallData);
    }

    public override DixState Enter()
    {
      if (!data.UserInteractive || data.Mode!= DeinstallerMode.DeinstallData)
      {
        return StateNext;
      }
      data.InitializeData(data.Mode);
      Forms.Clear();
      Forms.Caption.Text = DIX.Text.Special.DeinstallApplicationData;
      Forms.Data = data;
      Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
      Forms.SoftKeys.Next.Enabled = true;
      Forms.SoftKeys.Prev.Enabled = StatePrev != null;
      Forms.SoftKeys.Esc.Enabled = true;
      return base.Enter();
    }

    public override DixState UpdateState(UpdateStateArgs args)
    {
      // Evaluated on every update, so Next stays disabled while nothing is selected.
      Forms.SoftKeys.Next.Enabled = data.IsAnyApplicationSelected();
      return CheckSoftKeys();
    }
  }
}

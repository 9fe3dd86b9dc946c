/*
 * Final screen of an interactive deinstallation. It shows the finished caption with only Next
 * enabled, and UpdateState follows the pressed soft key.
 */
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.InstallerApplication.Deinstaller.Forms;
using TordeRio.Dix.State;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.States
{
  class StateDeinstallationDone : DixState
  {
    private DeinstallerData data;

    public StateDeinstallationDone(DeinstallerData data)
    {
      this.data = data;
      ActiveForm = typeof(FormDeinstallationDone);
    }

    public override DixState Enter()
    {
      // Non-interactive runs have nobody to confirm this screen, so the state passes straight on.
      if (!data.UserInteractive)
      {
        return StateNext;
      }

      Forms.Clear();
      Forms.Data = data;
      Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
      Forms.SoftKeys.Next.Enabled = true;
      Forms.SoftKeys.Prev.Enabled = false;
      Forms.SoftKeys.Esc.Enabled = false;
      Forms.Caption.Text = DIX.Text.States.DeinstallationFinished;
      return base.Enter();
    }

    public override DixState UpdateState(UpdateStateArgs args)
    {
      return CheckSoftKeys();
    }
  }
}

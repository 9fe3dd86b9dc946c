/*
 * Tells an interactive user that no DSS applications are installed, and is skipped when the shared
 * data holds any entry. The base Enter runs first, before the count is checked. A non-interactive
 * run with nothing installed moves on to StateNext. Once the screen is shown, any soft key that
 * would leave the state makes UpdateState return null rather than the chosen state.
 */
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.InstallerApplication.Deinstaller.Forms;
using TordeRio.Dix.State;


namespace TordeRio.Dix.InstallerApplication.Deinstaller.States
{
  class StateNoApplicationsInstalled : DixState
  {
    private DeinstallerData data;

    public StateNoApplicationsInstalled(DeinstallerData data)
    {
      this.data = data;
      ActiveForm = typeof(FormDeinstallerApplicationBase);
    }

    public override DixState Enter()
    {
      base.Enter();
      if (data.Count > 0)
      {
        return SkipState();
      }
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
      Forms.Caption.Text = DIX.Text.States.DeinstallDixApplicationsCaption;
      Forms.Messages[0].Text = DIX.Text.States.NoDixApplicationsInstalled;
      // Returns itself rather than base.Enter(), which already ran at the top.
      return this;
    }

    public override DixState UpdateState(UpdateStateArgs args)
    {
      base.UpdateState(args);
      if (CheckSoftKeys() != this)
      {
        return null;
      }
      return this;
    }
  }
}

/*
 * Shows the message text passed to the constructor under the Hint caption, with only Next enabled,
 * and leaves according to the soft key pressed.
 */
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.InstallerApplication.Deinstaller.Forms;
using TordeRio.Dix.State;
using System;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.States
{
  class StateMessage : DixState
  {
    private DeinstallerData data;
    /// <summary>
    /// Fixed at construction, so each Enter shows the same text.
    /// </summary>
    String msg;

    public StateMessage(DeinstallerData data, String msg)
    {
      this.msg = msg;
      this.data = data;
      ActiveForm = typeof(FormMessage);
    }

    public override DixState Enter()
    {
      Forms.Clear();
      Forms.Data = data;
      Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
      Forms.SoftKeys.Next.Enabled = true;
      Forms.SoftKeys.Prev.Enabled = false;
      Forms.SoftKeys.Esc.Enabled = false;
      Forms.Caption.Text = DIX.Text.States.Hint;
      Forms.Messages[0].Text = msg;
      return base.Enter();
    }

    public override DixState UpdateState(UpdateStateArgs args)
    {
      return CheckSoftKeys();
    }
  }
}

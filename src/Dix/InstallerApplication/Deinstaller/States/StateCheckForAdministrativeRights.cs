/*
 * Gate state that lets the deinstallation go on only for a user with administrative rights.
 * Entering forward, it moves on at once when UserRights reports those rights. Otherwise an
 * interactive run shows an explanation, and UpdateState follows whichever soft key is pressed. A
 * non-interactive run reports ERR_NO_ADMIN_RIGHTS and returns null instead of a state.
 */
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Deinstaller.Forms;
using TordeRio.Dix.InstallerApplication.Installer;
using TordeRio.Dix.State;
using System;
using System.Diagnostics;

namespace TordeRio.Dix.InstallerApplication.Deinstaller.States
{
  class StateCheckForAdministrativeRights : DixState
  {
    private DeinstallerData data;

    public StateCheckForAdministrativeRights(DeinstallerData data)
    {
      this.data = data;
      ActiveForm = typeof(TordeRio.Dix.InstallerApplication.Forms.FormInstallApplications);
    }

    public override DixState Enter()
    {
      // Arriving back from the next state, the check is skipped and control goes on backwards to
      // the previous state.
      if (StateCalling == StateNext)
      {
        return StatePrev;
      }
      if (UserRights.HasAdministrativeRights())
      {
        Trace.WriteLine("User has administrative rights", "StateCheckForAdministrativeRights");
        return StateNext;
      }
      var msg = String.Format(DIX.Text.States.TheLoggedInUserDoesNotHaveAdministrativeRights);
      Trace.WriteLine("ERROR: User does not have administrative rights", "StateCheckForAdministrativeRights");

      if (data.UserInteractive)
      {
        Forms.Clear();
        Forms.Data = data;
        Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
        // With Next and Prev disabled, Esc is the only enabled soft key on this screen.
        Forms.SoftKeys.Next.Enabled = false;
        Forms.SoftKeys.Prev.Enabled = false;
        Forms.SoftKeys.Esc.Enabled = true;

        Forms.Caption.Text = DIX.Text.States.AdministrativeRightsCaption;
        msg = String.Format(DIX.Text.States.TheLoggedInUserDoesNotHaveAdministrativeRights);
        Forms.Messages[0].Text = msg;
        return base.Enter();
      }
      else
      {
        // With no user to inform, the error code is recorded on the shared data before null is
        // returned.
        data.ReportError(TelveRixApplicationErrorCodes.ERR_NO_ADMIN_RIGHTS);
        return null;
      }
    }

    public override DixState UpdateState(UpdateStateArgs args)
    {
      return CheckSoftKeys();
    }
  }
}

/*
 * Shows the application grid only in interactive runs whose source asks for it and offers at least
 * one application. Otherwise the source's own selection is applied and the page is skipped.
 */
using TordeRio.Dix.Data;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Forms;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.State;

namespace TordeRio.Dix.InstallerApplication.States
{
    /// <summary>
    /// The application grid, shown when the source asks for it (SelectApplications) and offers any;
    /// Next only with a selection. Otherwise the source's selection is taken as it is.
    /// </summary>
    class StateSelectApplications : InstallerState
    {
        public StateSelectApplications(InstallerData data) : base(data)
        {
            ActiveForm = typeof(FormSelectApplications);
        }

        public override DixState Enter()
        {
            if (!data.UserInteractive || !data.InstallerInfo.UserInteractions.SelectApplications || data.Applications.DisplayedInstallations.Count == 0)
            {
                // The source's selection is applied before skipping, so StateInstallApplications
                // sees it when it checks for anything to install.
                data.Applications.UpdateApplicationSelectionFromTelveRixInfoApplication();
                return SkipState();
            }
            Forms.Clear();
            Forms.Data = data;
            Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
            Forms.SoftKeys.Next.Enabled = false;
            // Prev is offered only when a previous state exists.
            Forms.SoftKeys.Prev.Enabled = StatePrev != null;
            Forms.SoftKeys.Esc.Enabled = true;
            Forms.Caption.Text = DIX.Text.States.InstallDixApplications;
            return base.Enter();
        }

        public override DixState UpdateState(UpdateStateArgs args)
        {
            // This is recomputed on every update, so Next follows the checkboxes in the grid.
            Forms.SoftKeys.Next.Enabled = data.Applications.AreThereAnyApplicationsToInstall();
            // A Next that arrives while the button is disabled is ignored, and the page stays.
            if (Command.Value == "Next" && !Forms.SoftKeys.Next.Enabled)
            {
                return this;
            }
            // Esc aborts with ERR_USER_ABORTED. Prev and an enabled Next go through the usual soft
            // key handling.
            return CheckSoftKeysOrAbort();
        }
    }
}

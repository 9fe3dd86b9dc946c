/*
 * Shows the final page with InstallationDoneMessage, but only in interactive runs whose source
 * asks for it. In all other runs Enter returns null and the installation ends here.
 */
using TordeRio.Dix.Data;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Forms;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.State;

namespace TordeRio.Dix.InstallerApplication.States
{
    /// <summary>
    /// Final page with InstallationDoneMessage, shown when the source asks for it (InstallationDone);
    /// Next ends the installation.
    /// </summary>
    class StateInstallationDone : InstallerState
    {
        public StateInstallationDone(InstallerData data) : base(data)
        {
            ActiveForm = typeof(FormInstallationDone);
        }

        public override DixState Enter()
        {
            // A silent run or a source without InstallationDone skips the page entirely.
            if (!data.UserInteractive || !data.InstallerInfo.UserInteractions.InstallationDone)
            {
                return null;
            }
            Forms.Clear();
            Forms.Data = data;
            Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
            // Only Next is enabled, so the user can only confirm. Prev and Esc stay disabled.
            Forms.SoftKeys.Next.Enabled = true;
            Forms.SoftKeys.Prev.Enabled = false;
            Forms.SoftKeys.Esc.Enabled = false;
            Forms.Caption.Text = DIX.Text.States.InstallationFinished;
            Forms.Messages[0].Text = data.InstallationDoneMessage;
            return base.Enter();
        }

        public override DixState UpdateState(UpdateStateArgs args)
        {
            // Plain CheckSoftKeys, since Esc is disabled on this page and there is nothing to
            // abort.
            return CheckSoftKeys();
        }
    }
}

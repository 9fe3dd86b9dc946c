using TordeRio.Dix.Data;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Forms;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.State;

namespace TordeRio.Dix.InstallerApplication.States
{
    /// <summary>
    /// Page for choosing another TelveRixInfo file, shown when the loaded one asks for it
    /// (SelectInstallationSource); Next loads the chosen file as at the start. A source that could not
    /// be read goes to the error page.
    /// </summary>
    class StateSelectInstallationSource : InstallerState
    {
        public StateSelectInstallationSource(InstallerData data) : base(data)
        {
            ActiveForm = typeof(FormSelectInstallationSource);
        }

        public override DixState Enter()
        {
            if (HasError)
            {
                return StateInstallationError;
            }
            if (!data.UserInteractive || !data.InstallerInfo.UserInteractions.SelectInstallationSource)
            {
                return SkipState();
            }
            Forms.Clear();
            Forms.Data = data;
            Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
            Forms.SoftKeys.Next.Enabled = true;
            Forms.SoftKeys.Prev.Enabled = false;
            Forms.SoftKeys.Esc.Enabled = true;
            Forms.Caption.Text = DIX.Text.States.SelectInstallationSource;
            return base.Enter();
        }

        public override DixState UpdateState(UpdateStateArgs args)
        {
            Forms.SoftKeys.Next.Enabled = data.InstallationSource.Length > 0;
            if (Command.Value == "Next")
            {
                return SMDixInstaller.LoadInstallationSource(data) ? StateNext : StateInstallationError;
            }
            return CheckSoftKeysOrAbort();
        }
    }
}

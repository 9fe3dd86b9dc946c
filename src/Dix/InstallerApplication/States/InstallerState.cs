using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.State;

namespace TordeRio.Dix.InstallerApplication.States
{
    /// <summary>
    /// Base of the install states: the shared data and the error page every state goes to once the
    /// installation status is no longer Ok.
    /// </summary>
    class InstallerState : DixState
    {
        protected InstallerData data;
        public DixState StateInstallationError;

        public InstallerState(InstallerData data)
        {
            this.data = data;
        }

        protected bool HasError
        {
            get { return data.InstallationStatus != (int)(uint)TelveRixApplicationErrorCodes.Ok; }
        }

        /// <summary>
        /// Esc ends the installation with ERR_USER_ABORTED; Next and Prev as usual.
        /// </summary>
        protected DixState CheckSoftKeysOrAbort()
        {
            if (Command.Value == "Esc")
            {
                data.ReportError(TelveRixApplicationErrorCodes.ERR_USER_ABORTED);
                return null;
            }
            return CheckSoftKeys();
        }
    }
}

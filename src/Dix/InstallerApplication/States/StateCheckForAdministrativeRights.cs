using System.Diagnostics;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Installer;
using TordeRio.Dix.State;

namespace TordeRio.Dix.InstallerApplication.States
{
    /// <summary>
    /// First install step, without a page: stops with ERR_NO_ADMIN_RIGHTS when the installation
    /// source asks for administrative rights and the user has none; then the special installer's
    /// AfterCheckForAdministrativeRights.
    /// </summary>
    class StateCheckForAdministrativeRights : InstallerState
    {
        public StateCheckForAdministrativeRights(InstallerData data) : base(data)
        {
            ActiveForm = typeof(Forms.FormInstallApplications);
        }

        public override DixState Enter()
        {
            if (HasError)
            {
                return StateInstallationError;
            }
            if (data.InstallerInfo.UserInteractions.CheckAdministrativeRights && !UserRights.HasAdministrativeRights())
            {
                Trace.WriteLine("ERROR: User does not have administrative rights", "StateCheckForAdministrativeRights");
                data.ErrorMessage = DIX.Text.States.TheLoggedInUserDoesNotHaveAdministrativeRights;
                data.ReportError(TelveRixApplicationErrorCodes.ERR_NO_ADMIN_RIGHTS);
                return StateInstallationError;
            }
            Globals.SpecialInstaller.AfterCheckForAdministrativeRights(data);
            return StateNext;
        }
    }
}

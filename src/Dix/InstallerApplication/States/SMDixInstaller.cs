using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Component.Text;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Forms;
using TordeRio.Dix.State;

namespace TordeRio.Dix.InstallerApplication.States
{
    /// <summary>
    /// Wizard flow of the installer: administrative rights, installation source, configuration,
    /// applications, installing the applications and the special data, done. Any error leads to
    /// the error page; data.InstallationStatus is the exit code.
    /// </summary>
    class SMDixInstaller : DixStateMachine
    {
        InstallerData data;

        public SMDixInstaller(InstallerData data)
        {
            this.data = data;

            StateInstallationError stError = new StateInstallationError(data);
            InstallerState[] chain =
            {
                new StateCheckForAdministrativeRights(data),
                new StateSelectInstallationSource(data),
                new StateSelectDixConfiguration(data),
                new StateSelectApplications(data),
                new StateInstallApplications(data),
                new StateInstallData(data),
                new StateInstallationDone(data)
            };
            foreach (InstallerState state in chain)
            {
                States.Add(state);
                state.StateInstallationError = stError;
            }
            // Reached only from the states above.
            States.Add(stError, false);

            StartState = States.FirstState;
        }

        /// <summary>
        /// Loads the installation source before the first state runs.
        /// </summary>
        public override void Enter()
        {
            base.Enter();
            EmbeddedResourceTextStore.SelectLanguageFromCurrentCulture();
            // The source page (a FormInstallerBase) takes its button texts from FormInstallerBase.Texts.
            FormInstallerBase.Texts.SoftKeyEscText = DIX.Text.Forms.ButtonCancel;
            FormInstallerBase.Texts.SoftKeyPrevText = DIX.Text.Forms.ButtonPrevious;
            FormInstallerBase.Texts.SoftKeyNextText = DIX.Text.Forms.ButtonNext;
            LoadInstallationSource(data);
        }

        /// <summary>
        /// Reads data.InstallationSource, then lets the special installer it names (BeforeRunDialog)
        /// and a forced configuration preset the data; false when the status is no longer Ok.
        /// </summary>
        internal static bool LoadInstallationSource(InstallerData data)
        {
            if (!data.LoadInstallerInfo())
            {
                data.ErrorMessage = DIX.Text.States.InstallationSourceHasError + "\n" + data.InstallationSource;
            }
            int status = Globals.SpecialInstaller.BeforeRunDialog(data);
            if (status != 0 && data.InstallationStatus == (int)(uint)TelveRixApplicationErrorCodes.Ok)
            {
                data.ReportError(status);
            }
            ForcedDixConfigurationParameters.ApplyForcedDixConfigurationParameters(data);
            return data.InstallationStatus == (int)(uint)TelveRixApplicationErrorCodes.Ok;
        }
    }
}

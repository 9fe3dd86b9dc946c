/*
 * Chooses the configuration for the run and then applies it. Enter skips the page for a forced
 * configuration, for a non-interactive run, when the source does not ask for the page, or when
 * there is nothing to offer. Otherwise it shows the page. The Enter skips and an accepted Next
 * both go through ApplySelection, so the chosen configuration reaches InstallerInfo before the
 * next state runs.
 */
using System.Diagnostics;
using TordeRio.Dix.Data;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Forms;
using TordeRio.Dix.InstallerApplicationCommon;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.State;

namespace TordeRio.Dix.InstallerApplication.States
{
    /// <summary>
    /// A configuration forced by the registry value "DixConfiguration" is taken without a page;
    /// otherwise the page is shown when the source asks for it (SelectDixConfiguration), else the
    /// source's own selection stays. The offered applications are then collected again, since they
    /// may be filtered on the configuration's country.
    /// </summary>
    class StateSelectDixConfiguration : InstallerState
    {
        public StateSelectDixConfiguration(InstallerData data) : base(data)
        {
            ActiveForm = typeof(FormSelectDixConfiguration);
        }

        public override DixState Enter()
        {
            TelveRixInfoDixConfiguration forced = data.DixConfigurations.GetForcedDixConfiguration();
            if (forced != null)
            {
                Trace.WriteLine("Forced DixConfiguration: " + forced.Name, "TelveRix");
                // The forced configuration is selected by id first, so that ApplySelection below
                // works on it rather than on the source's own selection.
                data.DixConfigurations.SelectConfiguration(forced.ConfigurationId);
                return ApplySelection(SkipState());
            }
            // Any one of the three conditions skips the page, and whatever selection exists is
            // applied unchanged.
            if (!data.UserInteractive || !data.InstallerInfo.UserInteractions.SelectDixConfiguration || data.DixConfigurations.Rows.Count == 0)
            {
                return ApplySelection(SkipState());
            }
            Forms.Clear();
            Forms.Data = data;
            Forms.SoftKeys.Bar = SoftKeyBars.PrevNext;
            // Next stays off until something is selected; UpdateState checks this again on every
            // update.
            Forms.SoftKeys.Next.Enabled = data.DixConfigurations.IsAnyConfigurationSelected();
            Forms.SoftKeys.Prev.Enabled = StatePrev != null;
            Forms.SoftKeys.Esc.Enabled = true;
            Forms.Caption.Text = DIX.Text.States.SelectDixCountryCaption;
            return base.Enter();
        }

        /// <summary>
        /// Takes the state to return, so every forward path can apply the selection and move on in
        /// a single call.
        /// </summary>
        DixState ApplySelection(DixState next)
        {
            data.DixConfigurations.ApplySelection(data.InstallerInfo);
            if (data.InstallerInfo.UserInteractions.FilterApplicationsOnCountry)
            {
                // Applications are offered for selection only when the source allows it and the
                // run is interactive.
                data.Applications.CollectApplications(data, data.InstallerInfo.UserInteractions.SelectApplications && data.UserInteractive);
            }
            return next;
        }

        public override DixState UpdateState(UpdateStateArgs args)
        {
            Forms.SoftKeys.Next.Enabled = data.DixConfigurations.IsAnyConfigurationSelected();
            // The Enabled flag refreshed just above is required here, so a Next without a
            // selection falls through to CheckSoftKeysOrAbort.
            if (Command.Value == "Next" && Forms.SoftKeys.Next.Enabled)
            {
                return ApplySelection(StateNext);
            }
            return CheckSoftKeysOrAbort();
        }
    }
}

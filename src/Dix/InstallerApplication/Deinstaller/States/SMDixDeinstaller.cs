/*
 * Builds the deinstaller's state machine over one shared DeinstallerData. States are registered in
 * the order of the States.Add calls, and the first one registered, the administrative-rights
 * check, is the start state. The two states registered with a false flag are reached through links
 * set on other states. Both selection screens link back to the change-selection state. Entering
 * the machine aborts it at once if the data already carries an error status.
 */
using TordeRio.Dix.Interfaces;
using TordeRio.Dix.Interfaces.Application;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.State;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.DataGrid;
using TordeRio.Dix.Tools.Installer;
using TordeRio.Dix.Tools.Installer.Registry;
using TordeRio.Dix.InstallerApplication;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Component.Text;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Installer;
using TordeRio.Dix.InstallerApplication.Deinstaller.States;


namespace TordeRio.Dix.InstallerApplication.Deinstaller.States
{
	class SMDixDeinstaller : DixStateMachine
	{
		StateSelectInstallationChanges stSelect;
		StateNoApplicationsInstalled stDeinstallApplicationsStart;
		StateKillRunningDixApplications stDeinstallDataStart;
		StateSelectAdditionalParameters stDixManagerAutostart;
		StateMessage stCoreApplicationNotInstalled;
		StateSelectDeinstallApplications stSelectDeinstallApplications;
		StateSelectDeinstallData stSelectDeinstallData;
		DeinstallerData data;

		public SMDixDeinstaller(DeinstallerData data)
		{
			this.data = data;
			
			States.Add(new StateCheckForAdministrativeRights(data));
			States.Add(stSelect = new StateSelectInstallationChanges(data));
			States.Add(stDeinstallApplicationsStart = new StateNoApplicationsInstalled(data));
			States.Add(stDeinstallDataStart = new StateKillRunningDixApplications(data));
			States.Add(new StateCloseAllDixApplications(data));
			States.Add(stSelectDeinstallApplications = new StateSelectDeinstallApplications(data));
			// Going back from either selection list leads to the change-selection state.
			stSelectDeinstallApplications.StatePrev = stSelect;
			States.Add(stSelectDeinstallData = new StateSelectDeinstallData(data));
			stSelectDeinstallData.StatePrev = stSelect;
			States.Add(new StateDeinstallApplications(data));
			States.Add(new StateDeinstallApplicationsData(data));
			States.Add(new StateDeinstallationDone(data));
			
			States.Add(stDixManagerAutostart = new StateSelectAdditionalParameters(data), false);
			stDixManagerAutostart.StatePrev = stSelect;
			States.Add(stCoreApplicationNotInstalled = new StateMessage(data, ApplicationDisplayNames.GetApplicationDisplayName(DixApplicationNames.CoreApplication)
			                                                            + ' ' + DIX.Text.States.IsNotInstalled), false);
			
			StartState = States.FirstState;
			
			// The selection state branches to these targets. The field names differ from the types
			// they hold (stDeinstallApplicationsStart holds a StateNoApplicationsInstalled), so
			// follow the assignments above.
			stSelect.StateDeinstallApplications = stDeinstallApplicationsStart;
			stSelect.StateDixManagerAutostart = stDixManagerAutostart;
			stSelect.StateDeinstallData = stDeinstallDataStart;
			stDixManagerAutostart.StateCoreApplicationNotInstallated = stCoreApplicationNotInstalled;
		}
		
		public override void Enter()
		{
		  	base.Enter();
		  	// A status other than Ok here comes from ReportError during InitializeData, for
		  	// example -application given without a value; in that case the language is not
		  	// selected again.
		  	if (data.InstallationStatus != (int)(uint)TelveRixApplicationErrorCodes.Ok)
		  	{
		  		AbortStatemachine();
		  		return;
		  	}
		  	EmbeddedResourceTextStore.SelectLanguageFromCurrentCulture();
		}
	}
}

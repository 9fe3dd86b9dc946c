/*
 * Public enums for an application's process state, mode, window type, execution context and exit
 * behaviour, each hidden from COM.
 */
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Application;

namespace TordeRio.Dix.Interfaces.Application
{
	[ComVisible(false)]
	public enum DixApplicationProcessState
	{
		/// <summary>
		/// Stopped is 0, so an unassigned DixApplicationProcessState field reads as Stopped.
		/// </summary>
		Stopped,
		Starting,
		Idle,
		Active,
		Stopping,
		Installing,
		Building
	}

	[ComVisible(false)]
	public enum DixApplicationMode
	{
	    DixApplication, 
        TestbedApplication, 
	}

	[ComVisible(false)]
	public enum ApplicationWindowType
	{
		Core,
		Application,
		StandAlone
	}

    [ComVisible(false)]
    public enum ApplicationExecutionContext
    {
        User,
        Build,
        Install,
        Backup,
        Restore
    }

    [ComVisible(false)]
    public enum DixApplicationExitMode
    {
        ExitEnabled,
        ExitDisabledWithWarning,
        ExitAskUser
    }
}

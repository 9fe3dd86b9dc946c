/*
 * Declares how test procedures are listed, created by name and inspected. An inspected procedure
 * exposes its status, a state machine, a writable report callback, result data and writable
 * parameters. ReportMessage returns an IDixFatalError, like the imported result interfaces.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Errors;
using TordeRio.Dix.Interfaces.Results;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.Interfaces.Serializer;

namespace TordeRio.Dix.Interfaces.TestProcedure
{
	
	[ComVisible(false)]
	public interface ITestProcedure
	{
		TestprocedureStatus TestProcedureStatus
		{
		  get;
		}

		/// <summary>
		/// This is a get-only property of type IDixStateMachine, not a method, so it takes no
		/// arguments.
		/// </summary>
		IDixStateMachine CreateTestProcedureStateMachine
		{
		  get;
		}

		ITestProcedureReportUpdate TestProcedureReportUpdate
		{
		  get;
		  set;
		}


		IDixResult DixResult
		{
		  get;
		}

		ITestProcedureResult TestProcedureResult
		{
			get;
		}

		ITestProcedureParameter TestProcedureParameter
		{
			get;
			set;
		}
	}	

	
	[ComVisible(false)]
	public interface ITestProcedureParameter
	{
		string OrderServiceSelectionMode { get; }
		string OrderServiceDisplayName { get; }
		bool UserInteractionOnAbortedOrder { get; }
	}

	[ComVisible(false)]
	public interface ITestProcedureProvider
	{
	  List<string> GetAllTestProcedureNames();
	  ITestProcedure CreateTestProcedure(string testProcedureName);
	}
	
	[ComVisible(false)]
	public interface ITestProcedureReportUpdate
	{
	  IDixFatalError ReportMessage(string message);
	}
	
	[ComVisible(false)]
	public interface ITestProcedureResult
	{
		string Conductor
		{
		  get;
		}

		string ResponsibleOperator
		{
		  get;
		}

		string ResultStatus
		{
		  get;
		}
	}
	
	/// <summary>
	/// NotStarted is 0 and so the default; Started, Finished and Error follow as 1 to 3.
	/// </summary>
	[ComVisible(false)]
	public enum TestprocedureStatus
	{
		NotStarted,
		Started,
		Finished,
		Error
	}
}

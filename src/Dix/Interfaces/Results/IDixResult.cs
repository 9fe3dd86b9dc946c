/*
 * Declares a read-only view of a stored test result, two separate interfaces for saving it, and
 * one for querying and deleting results. Every save, query and delete member returns an
 * IDixFatalError and hands any data back through out parameters. Range searches return a
 * DataTable, and lookups by Guid return IDixResult objects.
 */
using TordeRio.Dix.Interfaces.Errors;
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Results
{
	/// <summary>
	/// Every property is get-only, so the interface gives no way to change a result once it is
	/// obtained.
	/// </summary>
	[ComVisible(false)]
	public interface IDixResult
	{
		string TestProcedureDisplayName
		{
		  get;
		}
		string TestProcedureId
		{
		  get;
		} 
		DateTime TestProcedureFinishDateTime
		{
		  get;
		}
		DateTime TestProcedureStartDateTime
		{
		  get;
		}
		string XmlFileName
		{
		  get;
		}
		string DocumentFileName
		{
		  get;
		}
		Guid VehicleId 
		{
		  get;
		}
		string ApplicationName 
		{
		  get;
		}
		string ComponentName
		{
		  get;
		}
		string DocumentType
		{
		  get;
		}
		string ResultComment
		{
		  get;
		}
		Guid ResultId
		{
		  get;
		}						
		string ToXmlString();
		bool SaveLocal
		{
		  get;
		}
	  
	}
	
	/// <summary>
	/// Has the same SaveResult signature as IDixResultStore, but the two are distinct types, so a
	/// class must implement each one to be usable as either.
	/// </summary>
	[ComVisible(false)]
	public interface IDixResultManager
	{
	  /// <summary>
	  /// speichert das Ergebnis
	  /// </summary>
		IDixFatalError SaveResult(IDixResult result);
	}
	
	[System.Reflection.Obfuscation(Exclude = true)]
	[ComVisible(false)]
	public interface IDixResultStore
	{ 
	  /// <summary>
	  /// speichert das Ergebnis
	  /// </summary>
		IDixFatalError SaveResult(IDixResult result);
	}
	
	[ComVisible(false)]
	public interface IDixResultsGet
	{ 
		/// <summary>
		/// Range searches take a start and an end DateTime plus a test procedure name; the VIN,
		/// manufacturer and license plate variants add one more filter string.
		/// </summary>
		IDixFatalError GetDixResultsByTestProcedureName(DateTime start, DateTime end, string TestProcedure, out DataTable Results);
	  
		IDixFatalError GetDixResultsByVIN(DateTime start, DateTime end, string TestProcedure, string VIN, out DataTable Results);

		IDixFatalError GetDixResultsByManufacturer(DateTime start, DateTime end, string TestProcedure, string Manufacturer, out DataTable Results);

        IDixFatalError DeleteDixResult(Guid ResultID);

		IDixFatalError GetDixResultById(Guid ResultID, out IDixResult DixResult);

		IDixFatalError GetTestProcedureNames(out List<string> TestProcedureNames);

		IDixFatalError CheckDatabase(out bool isDatabaseAvailable);

		IDixFatalError GetDixResultsById(List<Guid> dixResultIds, out List<IDixResult> dixResults);

        IDixFatalError DeleteDixResutls(List<Guid> dixResultIds);

		IDixFatalError GetDixResultsByLicensePlate(DateTime start, DateTime end, string TestProcedure, string LicensePlate, out DataTable Results);
	}
}

/*
 * Public enums for procedure step icons, soft key bar layouts and temperature units, each marked
 * ComVisible(false) so COM clients do not see them.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Data
{	
	[ComVisible(false)]
	public enum ProcedureIcons
	{
		/// <summary>
		/// None is 0 and so the default of an unset field; Empty, declared last, is a separate
		/// value.
		/// </summary>
		None,
		BremUp,
		DueOffUp,
		DueUp,
		KupUp,
		MoOffUp,
		MoOnUp,
		ObenUp,
		RechtsUp,
		SchaltUp,
		UntenUp,
		AccelFast,
		AccelSlow,
		Brake,
		Clutch,
		Deccelerate,
		EngineOff,
		EngineStart,
		Injection,
		NoInjection,
		ShiftGear,
		OK,
		DecelSlow,
		nOK,
		DisturbanceOn,
		DisturbanceOff,
		HoldSpeed,
		DeltaOk,
		DeltaNotOk,
		DeltaCheck,
		DeltaCheckWait,
		MoveOk,
		MoveNotOk,
		WaitControl,
		WaitDeviation,
		QuestionMark,
		Empty
	}

	[ComVisible(false)]
	public enum SoftKeyBars
	{
		Empty,
		Hidden,
		Standard,
		Test,
		Edit1,
		PrevNext,
		Modal,
		OKnOK,
		OnlyNext,
		OnlyNextWithArrow,
		ScopeView,
		EscNext,
		ExitNext
	}

	[ComVisible(false)]
	public enum TemperatureUnits
	{
		/// <summary>
		/// Kelvin is 0, so an unassigned TemperatureUnits field reads as Kelvin.
		/// </summary>
		Kelvin,
		Celsius,
		Fahrenheit
	}
}

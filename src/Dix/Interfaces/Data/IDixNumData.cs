using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Data
{
    /// <summary>
    /// Colour state for displaying a number.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum NumOutColors
    {
        /// <summary>
        /// Value is valid.
        /// </summary>
        Valid,
        /// <summary>
        /// Value is invalid.
        /// </summary>
        Invalid,
        /// <summary>
        /// Alert colour.
        /// </summary>
        Alert,
        /// <summary>
        /// Blink phase with the colour off.
        /// </summary>
        FlashOff,
        /// <summary>
        /// Light variant of the valid colour.
        /// </summary>
        ValidLight
    }

    /// <summary>
    /// Kind of number display; the entries after None are numbered implicitly, so inserting or
    /// reordering entries changes their values.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
	public enum NumOutType 
	{
		/// <summary>
		/// No display kind.
		/// </summary>
		None = 0,
		/// <summary>
		/// Absorption absolute value together with a compensation index.
		/// </summary>
		AbsCompIDX,			// Absorption abs. + COMP IDX
		/// <summary>
		/// Absorption coefficient.
		/// </summary>
		AbsorptionCoeff,	// Absorption coefficient
		/// <summary>
		/// Angle in degrees, without LED.
		/// </summary>
		Angle,			// Angle in Grad (kein Led)
		/// <summary>
		/// Current in ampere.
		/// </summary>
		Current,		// Current in Ampere
		/// <summary>
		/// Text only.
		/// </summary>
		Empty,			// Text
		/// <summary>
		/// Opacity in percent.
		/// </summary>
		Opacity,		// Trübungswert in Prozent
		/// <summary>
		/// Power in watt.
		/// </summary>
		Power,			// Power in Watt
		/// <summary>
		/// Absolute pressure in mbar.
		/// </summary>
		Pressure,		// Absolutdruck in mbar
		/// <summary>
		/// Engine speed.
		/// </summary>
		Speed,			// Drehzahl 
		/// <summary>
		/// Temperature in degrees Celsius.
		/// </summary>
		Temperature,	// Temperature in Grad Celcius
		/// <summary>
		/// Voltage in volt.
		/// </summary>
		Voltage,		// Spannung in Volt
		/// <summary>
		/// Hydrocarbons in % vol.
		/// </summary>
		HC,				// Kohlenwasserstoffe in %vol
		/// <summary>
		/// CO in % vol.
		/// </summary>
		CO,				// CO in %vol
		/// <summary>
		/// Corrected CO in % vol.
		/// </summary>
		COkorr,			// CO korr	in %vol
        /// <summary>
        /// Corrected CO; a separate value from COkorr.
        /// </summary>
        coCorr,
		/// <summary>
		/// CO2 in % vol.
		/// </summary>
		CO2,			// CO2 in %vol
		/// <summary>
		/// NO in ppm.
		/// </summary>
		NO,				// NO in ppm
		/// <summary>
		/// NO2 in ppm.
		/// </summary>
		NO2,			// NO2 in ppm
		/// <summary>
		/// Oxygen in % vol.
		/// </summary>
		O2,				// Sauerstoff in %vol
		/// <summary>
		/// Lambda, without unit.
		/// </summary>
		Lambda,			// Lambda without unit
		/// <summary>
		/// Dwell angle in percent crank angle.
		/// </summary>
		DwellAngle,		// Schliesswinkel in %CKW
		/// <summary>
		/// Start of delivery in degrees crankshaft.
		/// </summary>
		StartOfDelivery, // Spritzbeginn in Grad Kurbelwelle (Grad KW)
		/// <summary>
		/// Signal strength of cylinder 1.
		/// </summary>
		SignalStrengthCyl1, // Signalstärke Zylinder 1
		/// <summary>
		/// Cuvette temperature in degrees Celsius.
		/// </summary>
		TemperatureCuvette,  // Temperature in Grad Celcius
		/// <summary>
		/// Inlet temperature in degrees Celsius.
		/// </summary>
		TemperatureInlet,  // Temperature in Grad Celcius
		/// <summary>
		/// Ambient temperature in degrees Celsius.
		/// </summary>
		TemperatureEnvironment,  // Temperature in Grad Celcius
		/// <summary>
		/// Time as hours:minutes:seconds.
		/// </summary>
		Time,			// Time in h:m:s
		/// <summary>
		/// Time in milliseconds.
		/// </summary>
		Ticks,			// Time in Ticks (ms)
		/// <summary>
		/// Gear tooth signal strength, 0 to 100 %.
		/// </summary>
		SignalStrengthGearTooth, // Signalstärke signal the gear tooth  0 - 100 %
		/// <summary>
		/// Top dead centre signal strength, 0 to 4000 mV.
		/// </summary>
		SignalStrengthTDC,	   // Signalstärke signal tdc (top dead center) 0 - 4000 mV
		/// <summary>
		/// Circumferential speed.
		/// </summary>
		Omega	,	// Umfangsgeschwindigkeit  kg/min 
		/// <summary>
		/// Oil temperature in degrees Celsius.
		/// </summary>
		OilTemp,		// Öltemperatur in Grad Celcius
		/// <summary>
		/// Battery voltage in volt.
		/// </summary>
		BatteryVoltage,	// Batteriespannung in Volt
		/// <summary>
		/// Boost pressure in mbar.
		/// </summary>
		BoostPressure,	// Ladedruck in mbar
		/// <summary>
		/// Ignition point in degrees crankshaft.
		/// </summary>
		IgnitionPoint,	// Zündpunkt in Grad Kurbelwelle (Grad KW)
		/// <summary>
		/// Delta in %.
		/// </summary>
		Delta,			// Delta Zahl in %
		/// <summary>
		/// Delta kappa in %.
		/// </summary>
		DeltaK,			// Delta Kappa in %
		/// <summary>
		/// Delta lambda in %.
		/// </summary>
		DeltaLambda,	// Delta Lambda in %
		/// <summary>
		/// Values are shown in turn, like a watch.
		/// </summary>
		Watch,			// Values are shown alternatly in a watch style
		/// <summary>
		/// Voltage of a lambda sensor.
		/// </summary>
		LambdaVoltage,	// VoltageValue of a lambda sensor
		/// <summary>
		/// Value with LED colour control and set points.
		/// </summary>
		ControlLed,		// Value with LED colour controling and setpoints
		/// <summary>
		/// Quality value in mV.
		/// </summary>
		DeltaVoltage,	// For display of quality values in mV
		/// <summary>
		/// Diesel speed in rpm, alternating with the bypassed slope in %.
		/// </summary>
		SpeedByPassed,  // Deckend Diesel speed in rpm alternating with bypassed slope in %
		/// <summary>
		/// Air/fuel ratio.
		/// </summary>
		AFR,	//Luft/Kraftstoffverhältnis
        /// <summary>
        /// Etalon bandwidth.
        /// </summary>
        Bandwidth,      // Ethalon Bandbreite
        /// <summary>
        /// Mean K value.
        /// </summary>
        KMeanValue,     // K Mittelwert
        /// <summary>
        /// Resistance in milliohm; the following entries cover the other resistance ranges.
        /// </summary>
        milliOhm,
        Ohm,
        KOhm,
        MOhm,
        GOhm,
        /// <summary>
        /// Resistance display kinds with a V suffix, kept apart from the plain ohm kinds.
        /// </summary>
        OhmV,
        KOhmV,
        MOhmV,
	    /// <summary>
	    /// Corrected hydrocarbons.
	    /// </summary>
	    HCkorr,
	    /// <summary>
	    /// Dilution.
	    /// </summary>
	    Dilution,
        DAR,
        PI,
        Capacity,
        NMHC,
        RHC,
        /// <summary>
        /// Mean N value.
        /// </summary>
        NMeanValue,
        /// <summary>
        /// Particle count.
        /// </summary>
        ParticleCount,
        QLeak,
        VoltageDC,
        VoltageAC,
        VoltageRMS,
        Inductance,
        /// <summary>
        /// Particle number values: the current one, individual ones and their sum.
        /// </summary>
        PNActual,
        PNFirst,
        PNSecond,
        PNSum,
        PNThird,
        PLeak,
	    /// <summary>
	    /// Relative humidity.
	    /// </summary>
	    RelHumidity
	}

	/// <summary>
	/// Outcome of a result; the numbers are fixed explicitly and must keep their values.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
    public enum DixResultStatus
    {
        /// <summary>
        /// Zero means no outcome has been set.
        /// </summary>
        Undefined = 0,
        OK = 1, // default value of ECU
        /// <summary>
        /// Not OK.
        /// </summary>
        NOK = 2,
        /// <summary>
        /// Defective.
        /// </summary>
        FaultDefective = 3,
        /// <summary>
        /// Fault that poses a danger.
        /// </summary>
        FaultDanger = 4,
        /// <summary>
        /// Aborted.
        /// </summary>
        Aborted = 5,
        /// <summary>
        /// Value above the measuring range.
        /// </summary>
        Overflow = 6,
        /// <summary>
        /// Time limit exceeded.
        /// </summary>
        TimeOut = 7,
        /// <summary>
        /// General error.
        /// </summary>
        Error = 8,
        /// <summary>
        /// Value below the measuring range.
        /// </summary>
        Underrun = 9,
        /// <summary>
        /// Calibration is not valid.
        /// </summary>
        InvalidCalibration = 10
    }

    /// <summary>
    /// Unit of a numeric value; numbered implicitly from 0, so inserting or reordering entries
    /// changes their values.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum DixUnits
    {
        /// <summary>
        /// No unit.
        /// </summary>
        None,
        Pressure,
        Temperature,
        ControlLed,
        Voltage,
        VoltageDC,
        VoltageAC,
        Current,
        Angle,
        AbsorptionCoeff,
        Opacity,
        Power,
        Torque,
        Sec,
        Speed,
        /// <summary>
        /// Percent by volume.
        /// </summary>
        PercentVol,
        /// <summary>
        /// Parts per million by volume.
        /// </summary>
        ppmVol,
        PercentAngle,
        DegreeAngle,
        Percent,
        LambdaStart,
        milliOhm,
        Ohm,
        KOhm,
        MOhm,
        GOhm,
        OhmV,
        KOhmV,
        MOhmV,
        nanoFarad,
        microFarad,
        milliFarad,
        milliVolt,
        Hour,
        CamshaftAngle,
        MilliPressure,
        MilliPressurePerSec,
        MilliPressurePerMin,
        PressurePerSec,
        mAmpere,
        microAmpere,
        DegreeFahrenheit,
        CountPerCm3,
        nanoAmpere,
        Hertz,
        PumpSpeed,
        Humidity,
        MinutesPerCm3,
        MilliLitre,
        MilliLitrePerSec,
        MilliLitrePerMin,
        Litre,
        Kilometre,
        /// <summary>
        /// Kilopascal.
        /// </summary>
        kPa, // Kilopascal
        LitrePerHour,
        Minute,
        ppm,
        mgPerm3,
        kWh,
        Velocity,
        nanoHenry,
        microHenry,
        milliHenry,
        Henry
    }

    /// <summary>
    /// Where a value came from; the numbers are fixed explicitly and must keep their values.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum DixDataSource
    {
        /// <summary>
        /// Zero means the source is unknown.
        /// </summary>
        Unknown   = 0,
        /// <summary>
        /// Value taken from history.
        /// </summary>
        History   = 1,
        Type      = 2,
        /// <summary>
        /// Value supplied by the system.
        /// </summary>
        System    = 3,
        /// <summary>
        /// Value entered by hand.
        /// </summary>
        Manual    = 4,
        ASANet    = 5,
        /// <summary>
        /// Measured value.
        /// </summary>
        Measured  = 6,
        HistoryPlus  = 7,
        TypePlus  = 8,
        ASANetPlus  = 9,
        Gateway   = 10,
        Autodata  = 11,
        BMW       = 12,
        MB        = 13,
        UK        = 14,
        Elsa      = 15,
        AutodataKrad = 16
    }

    /// <summary>
    /// A number to display, with limits, precision, unit, colour and result status.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixNumData
    {
        /// <summary>
        /// Kind of display for this number.
        /// </summary>
        NumOutType NumType { get; set; }

        /// <summary>
        /// Flags the value as being in error.
        /// </summary>
        Boolean Error { get; set; }
        /// <summary>
        /// When false, the low and high limits are not applied.
        /// </summary>
        Boolean LimitsEnabled { get; set; }

        /// <summary>
        /// Text form of the value.
        /// </summary>
        String ValueText { get; set; }

        /// <summary>
        /// The raw number.
        /// </summary>
        Double Value { get; set; }

        /// <summary>
        /// Number of decimal places.
        /// </summary>
        Int32 Precision { get; set; }

        /// <summary>
        /// Display colour.
        /// </summary>
        NumOutColors Color { get; set; }

        /// <summary>
        /// Lower limit.
        /// </summary>
        Double LowLimit { get; set; }

        /// <summary>
        /// Upper limit.
        /// </summary>
        Double HighLimit { get; set; }

        /// <summary>
        /// Unit of the value.
        /// </summary>
        DixUnits Unit { get; set; }

        /// <summary>
        /// Id of the value's name.
        /// </summary>
        String NameId { get; set; }

        /// <summary>
        /// Formatted text of the value.
        /// </summary>
        String Text { get; }

        /// <summary>
        /// Formatted text of the absolute value.
        /// </summary>
        String TextAbs { get; }

        /// <summary>
        /// Where the value came from.
        /// </summary>
        DixDataSource Source { get; set; }

        /// <summary>
        /// Outcome of the value.
        /// </summary>
        DixResultStatus ResultStatus { get; set; }

	    /// <summary>
	    /// Checks the value against LowLimit and HighLimit.
	    /// </summary>
	    bool CheckLimits();

        /// <summary>
        /// IsNull = true equals to invalid value.
        /// </summary>
        Boolean IsNull { get; set; }

        /// <summary>
        /// Whether IsNull may be set for this value.
        /// </summary>
        Boolean IsNullAllowed { get; set; }

        /// <summary>
        /// When set, negative values are treated as zero.
        /// </summary>
        Boolean SetNegativeValueToZero { get; set; }

        /// <summary>
        /// Whether the value is enabled.
        /// </summary>
        Boolean Enabled { get; set; }

        /// <summary>
        /// Value rounded to Precision.
        /// </summary>
        Double RoundedValue { get; }

        /// <summary>
        /// Whether the value is written to the XML output.
        /// </summary>
        Boolean WriteToXML
        { get; set; }

        /// <summary>
        /// True when the value lies outside its limits.
        /// </summary>
        Boolean IsOutOfRange();

        /// <summary>
        /// Range check at the given precision, so both bounds are compared after rounding.
        /// </summary>
        Boolean IsInRange( Double valueMin, Double valueMax, Int32 PrecisionIn);
        /// <summary>
        /// Comparisons at the given precision, so values that only differ beyond it count as equal.
        /// </summary>
        Boolean IsGreater( Double valueMax, Int32 Precision );
        Boolean IsGreaterEqual( Double valueMax, Int32 Precision );
        Boolean IsLower( Double valueMin, Int32 Precision );
        Boolean IsLowerEqual( Double valueMin, Int32 Precision );

        /// <summary>
        /// Resets LowLimit and HighLimit.
        /// </summary>
        void ResetLimits();

        /// <summary>
        /// When set, the value is held.
        /// </summary>
        Boolean IsFrozen { get; set; }
    }
}

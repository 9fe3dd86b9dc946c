/*
 * Supplies the text ids for measurement units. Each property returns a constant key of the form
 * DixData.Units. followed by the property name, for example Bar returns DixData.Units.Bar. The
 * class has no state, so every instance returns the same keys, and DummyTextStore would hand such
 * a key back unchanged.
 */
namespace TordeRio.Dix.Data.Component.Text
{
    using TordeRio.Dix.Interfaces.License;
    using TordeRio.Dix.Interfaces.Language;
    using TordeRio.Dix.Microkernel;

#region DixTextIdDixDataUnits
    /// <summary>
    /// Text Strings of Dix.
    /// </summary>
    internal class DixTextIdDixDataUnits
    {

        #region Generated Fields

        /// <summary>
        /// The key is a string literal, not built from the property name, so renaming the property
        /// keeps the key, while editing the literal changes what is looked up.
        /// </summary>
        internal string AbsorptionCoeff
        {
            get { return "DixData.Units.AbsorptionCoeff"; }
        }

        /// <summary>
        /// Bar, MilliBar and kPA are separate keys; nothing here converts between units, and each
        /// property only names a text.
        /// </summary>
        internal string Bar
        {
            get { return "DixData.Units.Bar"; }
        }

        internal string BarPerSec
        {
            get { return "DixData.Units.BarPerSec"; }
        }

        /// <summary>
        /// Lower-case names keep their exact casing in the key, so this returns DixData.Units.ccm.
        /// </summary>
        internal string ccm
        {
            get { return "DixData.Units.ccm"; }
        }

        /// <summary>
        /// Celsius and Fahrenheit are independent keys; choosing between them is left to the
        /// caller.
        /// </summary>
        internal string Celsius
        {
            get { return "DixData.Units.Celsius"; }
        }

        internal string CountPerCm3
        {
            get { return "DixData.Units.CountPerCm3"; }
        }

        internal string DegreeCamshaftAngle
        {
            get { return "DixData.Units.DegreeCamshaftAngle"; }
        }

        internal string DegreeCrankingAngle
        {
            get { return "DixData.Units.DegreeCrankingAngle"; }
        }

        internal string Fahrenheit
        {
            get { return "DixData.Units.Fahrenheit"; }
        }

        /// <summary>
        /// GOhm, KOhm, MOhm, MilliOhm and Ohm each have their own key, as do the V-suffixed
        /// variants such as KOhmV.
        /// </summary>
        internal string GOhm
        {
            get { return "DixData.Units.GOhm"; }
        }

        internal string Henry
        {
            get { return "DixData.Units.Henry"; }
        }

        internal string Hertz
        {
            get { return "DixData.Units.Hertz"; }
        }

        internal string Hour
        {
            get { return "DixData.Units.Hour"; }
        }

        internal string Humidity
        {
            get { return "DixData.Units.Humidity"; }
        }

        internal string Kilometre
        {
            get { return "DixData.Units.Kilometre"; }
        }

        internal string KiloWatt
        {
            get { return "DixData.Units.KiloWatt"; }
        }

        internal string KOhm
        {
            get { return "DixData.Units.KOhm"; }
        }

        internal string KOhmV
        {
            get { return "DixData.Units.KOhmV"; }
        }

        /// <summary>
        /// Mixed casing is kept as written: DixData.Units.kPA, not DixData.Units.KPa.
        /// </summary>
        internal string kPA
        {
            get { return "DixData.Units.kPA"; }
        }

        internal string kWh
        {
            get { return "DixData.Units.kWh"; }
        }

        internal string LambdaStart
        {
            get { return "DixData.Units.LambdaStart"; }
        }

        internal string Liter
        {
            get { return "DixData.Units.Liter"; }
        }

        internal string LiterPerHour
        {
            get { return "DixData.Units.LiterPerHour"; }
        }

        internal string mAmpere
        {
            get { return "DixData.Units.mAmpere"; }
        }

        internal string mgPercm3
        {
            get { return "DixData.Units.mgPercm3"; }
        }

        internal string microAmpere
        {
            get { return "DixData.Units.microAmpere"; }
        }

        internal string microFarad
        {
            get { return "DixData.Units.microFarad"; }
        }

        internal string microHenry
        {
            get { return "DixData.Units.microHenry"; }
        }

        /// <summary>
        /// The spelling miliLiter is part of the key DixData.Units.miliLiter, so a text entry must
        /// use the same spelling to match.
        /// </summary>
        internal string miliLiter
        {
            get { return "DixData.Units.miliLiter"; }
        }

        internal string MilliBar
        {
            get { return "DixData.Units.MilliBar"; }
        }

        internal string MilliBarPerMin
        {
            get { return "DixData.Units.MilliBarPerMin"; }
        }

        internal string MilliBarPerSec
        {
            get { return "DixData.Units.MilliBarPerSec"; }
        }

        internal string milliFarad
        {
            get { return "DixData.Units.milliFarad"; }
        }

        internal string milliHenry
        {
            get { return "DixData.Units.milliHenry"; }
        }

        /// <summary>
        /// MilliLitrePerMinute and milliLitrePerSec differ in the case of their first letter as
        /// well as their unit, and each key keeps its own casing.
        /// </summary>
        internal string MilliLitrePerMinute
        {
            get { return "DixData.Units.MilliLitrePerMinute"; }
        }

        internal string milliLitrePerSec
        {
            get { return "DixData.Units.milliLitrePerSec"; }
        }

        internal string MilliOhm
        {
            get { return "DixData.Units.MilliOhm"; }
        }

        internal string milliVolt
        {
            get { return "DixData.Units.milliVolt"; }
        }

        internal string Minute
        {
            get { return "DixData.Units.Minute"; }
        }

        /// <summary>
        /// Minute and Minutes are distinct keys that differ by one letter.
        /// </summary>
        internal string Minutes
        {
            get { return "DixData.Units.Minutes"; }
        }

        internal string MinutesPerCm3
        {
            get { return "DixData.Units.MinutesPerCm3"; }
        }

        internal string MOhm
        {
            get { return "DixData.Units.MOhm"; }
        }

        internal string MOhmV
        {
            get { return "DixData.Units.MOhmV"; }
        }

        internal string nanoAmpere
        {
            get { return "DixData.Units.nanoAmpere"; }
        }

        internal string nanoFarad
        {
            get { return "DixData.Units.nanoFarad"; }
        }

        internal string nanoHenry
        {
            get { return "DixData.Units.nanoHenry"; }
        }

        internal string NewtonMeter
        {
            get { return "DixData.Units.NewtonMeter"; }
        }

        internal string Ohm
        {
            get { return "DixData.Units.Ohm"; }
        }

        internal string OhmV
        {
            get { return "DixData.Units.OhmV"; }
        }

        internal string Percent
        {
            get { return "DixData.Units.Percent"; }
        }

        internal string PercentCrankingAngle
        {
            get { return "DixData.Units.PercentCrankingAngle"; }
        }

        /// <summary>
        /// Ppm and ppm can coexist because C# names are case-sensitive, and their keys
        /// DixData.Units.Ppm and DixData.Units.ppm also differ only in letter case.
        /// </summary>
        internal string Ppm
        {
            get { return "DixData.Units.Ppm"; }
        }

        internal string ppm
        {
            get { return "DixData.Units.ppm"; }
        }

        internal string PumpSpeed
        {
            get { return "DixData.Units.PumpSpeed"; }
        }

        internal string Rpm
        {
            get { return "DixData.Units.Rpm"; }
        }

        internal string Sec
        {
            get { return "DixData.Units.Sec"; }
        }

        internal string Velocity
        {
            get { return "DixData.Units.Velocity"; }
        }

        internal string VolPercent
        {
            get { return "DixData.Units.VolPercent"; }
        }

        /// <summary>
        /// Volt, VoltAC and VoltDC are three separate keys.
        /// </summary>
        internal string Volt
        {
            get { return "DixData.Units.Volt"; }
        }

        internal string VoltAC
        {
            get { return "DixData.Units.VoltAC"; }
        }

        internal string VoltDC
        {
            get { return "DixData.Units.VoltDC"; }
        }

        #endregion Generated Fields
    }
#endregion
}

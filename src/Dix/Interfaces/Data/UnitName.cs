/*
 * Supplies fixed unit identifiers as strings through static read-only properties, so callers read
 * them from the type without creating an instance. Each getter returns a string literal that
 * matches its property name, except None. Because the values are literals, every read of a
 * property gives the same text, which makes them usable as stable keys for comparing or storing
 * units.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Data
{
    /// <summary>
    /// Description of units.
    /// </summary>
    [ComVisible(false)]
    public class UnitName
    {
        /// <summary>
        /// Internal, so code outside this assembly cannot create an instance; the members are all
        /// static and need none.
        /// </summary>
        internal UnitName() { }

        /// <summary>
        /// None.
        /// </summary>
        public static string None
        {
            // None is the only property whose value is not its own name: it returns a zero-length
            // string, so a comparison with the text "None" does not match it.
            get { return ""; }
        }

        /// <summary>
        /// CubicCentimeter.
        /// </summary>
        public static string CubicCentimeter
        {
            get { return "CubicCentimeter"; }
        }

        /// <summary>
        /// KiloWatt.
        /// </summary>
        public static string KiloWatt
        {
            get { return "KiloWatt"; }
        }

        /// <summary>
        /// HorsePower.
        /// </summary>
        public static string HorsePower
        {
            get { return "HorsePower"; }
        }

        /// <summary>
        /// RotationsPerMinute.
        /// </summary>
        public static string RotationsPerMinute
        {
            get { return "RotationsPerMinute"; }
        }

        /// <summary>
        /// DegreeCentigrade.
        /// </summary>
        public static string DegreeCentigrade
        {
            get { return "DegreeCentigrade"; }
        }

        /// <summary>
        /// Second.
        /// </summary>
        public static string Second
        {
            get { return "Second"; }
        }

        /// <summary>
        /// NewtonMeter.
        /// </summary>
        public static string NewtonMeter
        {
            get { return "NewtonMeter"; }
        }

        /// <summary>
        /// Volt.
        /// </summary>
        public static string Volt
        {
            get { return "Volt"; }
        }

        /// <summary>
        /// MiliAmpere.
        /// </summary>
        public static string MiliAmpere
        {
            // The returned text keeps the exact spelling of the property name, so stored or
            // compared values must use that same spelling.
            get { return "MiliAmpere"; }
        }

        /// <summary>
        /// DegreeCrankShaft.
        /// </summary>
        public static string DegreeCrankShaft
        {
            get { return "DegreeCrankShaft"; }
        }

        /// <summary>
        /// Percent.
        /// </summary>
        public static string Percent
        {
            get { return "Percent"; }
        }

        /// <summary>
        /// VolumePercent.
        /// </summary>
        public static string VolumePercent
        {
            get { return "VolumePercent"; }
        }

        /// <summary>
        /// OnePerMeter.
        /// </summary>
        public static string OnePerMeter
        {
            get { return "OnePerMeter"; }
        }

        /// <summary>
        /// PpmVol.
        /// </summary>
        public static string PpmVol
        {
            get { return "PpmVol"; }
        }
    }
}

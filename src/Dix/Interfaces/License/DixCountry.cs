/*
 * Country codes for licensing, each with an explicit integer value; they run from 1 to 30, with
 * None set apart at 9999.
 */
namespace TordeRio.Dix.Interfaces.License
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public enum DixCountry
    {
        /// <summary>
        /// All is 0, so it is also the default value of a DixCountry field.
        /// </summary>
        All = 0,
        Germany     = 1,
        Austria     = 2,
        International = 3,
        France      = 4,
        UK          = 5,
        Czech       = 6,
        Japan       = 7,
        Hungary     = 8,
        Sweden      = 9,
        Spain       = 10,
        Netherlands = 11,
        Italy       = 12,
        Finland     = 13,
        Estonia     = 14,
        Slovakia    = 15,
        Portugal    = 16,
        Belgium     = 17,
        Brazil      = 18,
        Switzerland = 19,
        Latvia      = 20,
        India       = 21,
        China       = 22,
        Croatia     = 23,
        Peru        = 24,
        Morocco     = 25,
        Algeria     = 26,
        Vietnam     = 27,
        Catalonia   = 28,
        Greece      = 29,
        Korea       = 30,
        /// <summary>
        /// A new country needs an unused number; the gap below 9999 leaves room for more entries.
        /// </summary>
        None = 9999,
    }
}

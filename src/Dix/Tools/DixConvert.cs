using System.Globalization;

namespace TordeRio.Dix.Tools
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class DixConvert
    {
        /// <summary>
        /// Parses a number as written in XML files (invariant culture, '.' as decimal point).
        /// </summary>
        public static bool TryParseDouble(string s, out double val)
        {
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out val);
        }
    }
}

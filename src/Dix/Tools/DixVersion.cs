using System;

namespace TordeRio.Dix.Tools
{
    public static class DixVersion
    {
        /// <summary>
        /// Parses "a.b[.c[.d]]"; an empty or invalid text gives 0.0.0.0.
        /// </summary>
        public static Version CreateVersionFromString(string version)
        {
            Version result;
            if (string.IsNullOrEmpty(version) || !Version.TryParse(version.Trim(), out result))
            {
                return new Version(0, 0, 0, 0);
            }
            return result;
        }
    }
}

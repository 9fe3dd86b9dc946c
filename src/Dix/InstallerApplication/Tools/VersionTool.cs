using System;

namespace TordeRio.Dix.InstallerApplication.Tools
{
    /// <summary>
    /// Versions as the installer shows them: Major.Minor.Build, the revision is the service pack level.
    /// </summary>
    static class VersionTool
    {
        public static readonly Version EmptyVersion = new Version(0, 0, 0, 0);

        /// <summary>
        /// 2.1.300.0 gives "2.1.300", 2.1.300.2 gives "2.1.300 SP2".
        /// </summary>
        public static string GetServicePackVersionString(Version version)
        {
            string text = version.ToString(version.Build < 0 ? 2 : 3);
            if (version.Revision > 0)
            {
                text += " SP" + version.Revision;
            }
            return text;
        }
    }
}

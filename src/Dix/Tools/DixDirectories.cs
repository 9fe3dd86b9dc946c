using System;
using System.IO;

namespace TordeRio.Dix.Tools
{
    /// <summary>
    /// Well-known Dix folders.
    /// </summary>
    public static class DixDirectories
    {
        /// <summary>
        /// Machine-wide data root of all Dix applications, ending with a separator.
        /// </summary>
        public static string DixDataRoot
        {
            get
            {
                return DixTools.AppendDirectorySeparator(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TordeRio", "Dix"));
            }
        }

        /// <summary>
        /// The data folder of an application, relative to the install directory, ending with a separator.
        /// </summary>
        public static string GetApplicationDataSubDirectory(string applicationName)
        {
            return DixTools.AppendDirectorySeparator(applicationName + "Data");
        }
    }
}

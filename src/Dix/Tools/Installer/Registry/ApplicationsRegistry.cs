using System.Diagnostics;
using System.Collections.Generic;

using Microsoft.Win32;

namespace TordeRio.Dix.Tools.Installer.Registry
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ApplicationsRegistry
    {
        /// <summary>
        /// Every subkey of the Dix key counts as an application name, except GlobalSettings
        /// and AllApplications. These two are compared ignoring case (Mono lists key names in lower case). Returns an empty list when
        /// the key is absent.
        /// </summary>
        public static List<string> GetApplicationsFromRegistry()
        {
            List<string> list = new List<string>();

            string path = DixTools.AppendDirectorySeparator(@"SOFTWARE\TordeRio\Dix");
            RegistryKey readRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, false);
            if (readRegKey == null)
            {
                return list;
            }
            
            string[] strings = readRegKey.GetSubKeyNames();
            foreach (string spath in strings)
            {
                if (!spath.Equals("GlobalSettings", System.StringComparison.OrdinalIgnoreCase) && !spath.Equals("AllApplications", System.StringComparison.OrdinalIgnoreCase))
                {
                    Trace.WriteLine(spath, "ApplicationsRegistry");
                    list.Add(spath);
                }
            }

            readRegKey.Close();
            return list;
        }

    }
}

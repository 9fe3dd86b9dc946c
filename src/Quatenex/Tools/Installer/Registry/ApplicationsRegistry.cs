using System.Diagnostics;
using System.Collections.Generic;

using Microsoft.Win32;

namespace TordeRio.Quatenex.Tools.Installer.Registry
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ApplicationsRegistry
    {
        /// <summary>
        /// Every subkey of the Quatenex key counts as an application name, except GlobalSettings
        /// and AllApplications. These two are compared case-sensitively. Returns an empty list when
        /// the key is absent.
        /// </summary>
        public static List<string> GetApplicationsFromRegistry()
        {
            List<string> list = new List<string>();

            string path = QuatenexTools.AppendDirectorySeparator(@"SOFTWARE\TordeRio\Quatenex");
            RegistryKey readRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, false);
            if (readRegKey == null)
            {
                return list;
            }
            
            string[] strings = readRegKey.GetSubKeyNames();
            foreach (string spath in strings)
            {
                if (!(spath == "GlobalSettings") && !(spath == "AllApplications"))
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

/*
 * Adds, removes and checks named autostart values under the machine-wide Run registry key
 * (HKEY_LOCAL_MACHINE). The public set and remove methods both go through one private writer that
 * opens the key for writing. Any failure, including a missing key or an exception, is only traced
 * and never reported to the caller.
 */
using System;
using Microsoft.Win32;
using System.Windows.Interop;
using System.Diagnostics;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication.Installer
{
    //---------------------------------------------------------
    // Class Definition
    // used to both install/uninstall auto start entries
    //---------------------------------------------------------
    class AutostartInstaller
    {

        // KeyName for registry key enabling/disabling start DiX Manager automatically at system startup
        public const string DixManagerAutostartKey="SELRIRENDiXManager";

        //-----------------------------------------------------
        // Local functions
        //-----------------------------------------------------

        private const string AutostartRunRegKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";

        /// <summary>
        /// Stores exe as the value data under keyname, replacing any existing data for that name.
        /// </summary>
        public static void SetAutostartKey(string keyname, string exe)
        {
            WriteAutostartKey(true, keyname, exe);
        }

        public static void RemoveAutostartKey(string keyname)
        {
            // The empty exe argument is never written; it only appears in the trace message.
            WriteAutostartKey(false, keyname, "");
        }

        // Set or remove autostart registry key in Windows registry for DiX Manager
        private static void WriteAutostartKey(bool enable_autostart, string keyname, string exe)
        {
            try
            {
                RegistryKey regKey;
                // Opening with write access under LocalMachine usually needs administrative
                // rights, and a denial throws rather than returning null, so it lands in the catch
                // block.
                regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(AutostartRunRegKey, true);
                if (regKey == null)
                {
                    Trace.WriteLine("Error: Unable to access registry key : " + AutostartRunRegKey, "AutostartInstaller");
                    return;
                }

                if (enable_autostart)
                {
                    // set autostart key
                    regKey.SetValue(keyname, exe);
                    // Flush commits the new value before the handle is closed.
                    regKey.Flush();
                    regKey.Close();
                    Trace.WriteLine("Autostart added: " + exe, "AutostartInstaller");
                }
                else
                {
                    // remove autostart key
                    regKey.DeleteValue(keyname, false);
                    regKey.Close();
                    Trace.WriteLine("Autostart removed: " + exe, "AutostartInstaller");
                }
            }
            catch (Exception excep)
            {
                // Note: C# may cause several exceptions...
                DixTrace.WriteException(excep, "AutostartInstaller");
            }
        }

        public static bool IsAutostartKeySet(string keyname)
        {
            try
            {
                RegistryKey regKey;
                regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(AutostartRunRegKey, false);
                if (regKey == null)
                {
                    Trace.WriteLine("Error: Unable to access registry key : " + AutostartRunRegKey, "AutostartInstaller");
                    return false;
                }

                // Check if NotInstalled
                string notInstalled = "Not Installed";
                // The sentinel is returned only when keyname is absent; a non-string value yields
                // null through the as cast, so it still counts as set.
                string value = regKey.GetValue(keyname, notInstalled) as string;
                regKey.Close();
                if (value == notInstalled) return false;

                return true;
            }
            catch (Exception excep)
            {
                // Note: C# may cause several exceptions...
                DixTrace.WriteException(excep, "AutostartInstaller");
                // A read failure is treated the same as an absent entry.
                return false;
            }
        }

    }
}

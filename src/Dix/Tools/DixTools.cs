using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace TordeRio.Dix.Tools
{
    /// <summary>
    /// Small general helpers of the Dix framework.
    /// </summary>
    public static class DixTools
    {
        /// <summary>
        /// Appends a directory separator unless the path already ends with one; used for file and
        /// registry paths alike.
        /// </summary>
        public static string AppendDirectorySeparator(this string path)
        {
            if (path.EndsWith("\\") || path.EndsWith("/"))
            {
                return path;
            }
            return path + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// True while a designer hosts the code (Visual Studio), false at run time.
        /// </summary>
        public static bool IsDesignTime()
        {
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime
                || Process.GetCurrentProcess().ProcessName.Equals("devenv", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when the Dix installation runs the CDS configuration system (registry value
        /// ConfigurationSystem under the Dix root key).
        /// </summary>
        public static bool IsCDS()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\TordeRio\Dix", false))
            {
                return key != null && "CDS".Equals(key.GetValue("ConfigurationSystem", "") as string, StringComparison.OrdinalIgnoreCase);
            }
        }

        public static bool IsWindowsEmbedded()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", false))
            {
                string productName = key == null ? "" : key.GetValue("ProductName", "") as string;
                return productName != null && productName.IndexOf("Embedded", StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        public static bool Is64Bit()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// Starts a program with the given arguments (e.g. an editor for a file).
        /// </summary>
        public static void LaunchApp(string fileName, string arguments)
        {
            Process.Start(fileName, arguments);
        }
    }
}

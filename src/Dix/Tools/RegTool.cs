/*
 * Reads and writes string registry values addressed by a single path whose last segment is the
 * value name. Typed versions convert through strings: values are stored as ToString text and read
 * back with Convert.ChangeType.
 */
using System;
using Microsoft.Win32;

namespace TordeRio.Dix.Tools
{
    /// <summary>
    /// Static class for reading and writing registry settings
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class RegTool {
        /// <summary>
        /// For "HKEY_CURRENT_USER\Software\Example\Setting" it returns
        /// "HKEY_CURRENT_USER\Software\Example" with valueName "Setting". With no backslash, both
        /// results are empty.
        /// </summary>
        public static string SplitRegValuePath(string regValuePath, out string valueName) {
            valueName = "";
            int ix = regValuePath.LastIndexOf("\\");
            if (ix < 0)
                return "";
            valueName = regValuePath.Substring(ix + 1);
            return regValuePath.Substring(0, ix);
        }

        /// <summary>
        /// Registry.SetValue creates the key when it is missing. Failures are traced through
        /// DixTrace instead of being thrown.
        /// </summary>
        public static void SetValue(string regValuePath, string value) {
            string valueName;
            string path = SplitRegValuePath(regValuePath, out valueName);
            try {
                Registry.SetValue(path, valueName, value);
            }
            catch (Exception ex) {
                DixTrace.WriteException(ex, "RegTool.SetValue " + regValuePath);
            }
        }

        /// <summary>
        /// A missing key yields null and a missing value yields the default. A non-string value
        /// fails the cast and is caught, so every failure here returns defaultValue.
        /// </summary>
        public static string GetValue(string regValuePath, string defaultValue = "") {
            string valueName;
            string path = SplitRegValuePath(regValuePath, out valueName);
            try {
                string val = (string)Registry.GetValue(path, valueName, defaultValue);
                if (val == null)
                    return defaultValue;
                return val;
            }
            catch {
                return defaultValue;
            }
        }

        public static T GetValue<T>(string regValuePath, T defaultValue) {
            return (T)Convert.ChangeType(GetValue(regValuePath, defaultValue != null ? defaultValue.ToString() : null), typeof(T));
        }

        public static void SetValue<T>(string regValuePath, T value) {
            SetValue(regValuePath, value != null ? value.ToString() : null);
        }
    }
}

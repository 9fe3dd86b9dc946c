using Microsoft.Win32;

namespace TordeRio.Dix.Tools
{
    /// <summary>
    /// The Dix settings in HKLM: SOFTWARE\TordeRio\Dix\&lt;application&gt;\&lt;component&gt;.
    /// </summary>
    public static class DixRegistry
    {
        private const string RootKeyName = @"SOFTWARE\TordeRio\Dix";

        public static string GetComponentSettingsKeyName(string applicationName, string componentName)
        {
            return RootKeyName + "\\" + applicationName + "\\" + componentName;
        }

        public static RegistryKey OpenComponentSettingsKeyName(string applicationName, string componentName, bool writable)
        {
            string keyName = GetComponentSettingsKeyName(applicationName, componentName);
            return writable ? Registry.LocalMachine.CreateSubKey(keyName) : Registry.LocalMachine.OpenSubKey(keyName, false);
        }

        /// <summary>
        /// A release installation is one a setup wrote (value ReleaseInstallation = "true" under the
        /// Dix root key); developer machines have none.
        /// </summary>
        public static bool IsReleaseInstallation()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RootKeyName, false))
            {
                return key != null && "true".Equals(key.GetValue("ReleaseInstallation", "") as string, System.StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}

/*
 * Adds and removes this application's entry in the Windows uninstall list under
 * HKEY_LOCAL_MACHINE. The only state is the GUID given to the constructor, whose braced text names
 * the entry's subkey below the Uninstall key. AddToAppsAndFeatures creates that subkey or reopens
 * it, then writes the display values. RemoveFromAppsAndFeatures deletes the subkey again. Both
 * methods need the Uninstall key to be openable for writing, and both wrap any failure in a plain
 * Exception that names the key path.
 */
using Microsoft.Win32;
using System;

namespace TordeRio.Dix.InstallerApplication.Special.CustomInstaller
{
    /// <summary>
    /// for informations see https://docs.microsoft.com/en-gb/previous-versions/windows/desktop/ee656117(v%3dvs.85)
    /// used for Uninstall with Apps & Features
    /// </summary>
    internal class AppsAndFeatures
    {
        Guid UninstallGuid { get; }
        /// <summary>
        /// This argument follows the quoted exe path in UninstallString, so the uninstall entry
        /// starts the same exe with it.
        /// </summary>
        public string UninstallParameter { get => "/deinstall"; }
        /// <summary>
        /// Format "B" gives 32 hex digits in hyphenated groups wrapped in braces, which is the form
        /// used as the subkey name.
        /// </summary>
        private string UninstallGuidAsString { get => UninstallGuid.ToString("B"); }
        private string UninstallRegKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        public AppsAndFeatures(Guid uninstallGuid)
        {
            this.UninstallGuid = uninstallGuid;
        }


        public void AddToAppsAndFeatures(Version applicationVersion, string applicationDisplayName, string applicationExePath, bool addDeinstallLink)
        {
            // The key is opened writable because the GUID subkey is created below it; OpenSubKey
            // returns null when the path is absent, which the next check turns into an exception.
            using (RegistryKey unistallKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(UninstallRegKeyPath, true))
            {
                if (unistallKey == null)
                {
                    throw new Exception($"Registry key not found {UninstallRegKeyPath}");
                }

                try
                {
                    // SubRegistryKey is where the values are stored like DisplayName etc.
                    // the key name for it is the complete UninstallGuidAsString e.g. {E7752678-B9C8-438D-8E7A-41B7EACEB87A}
                    RegistryKey appKey = null;
                    try
                    {
                        // Reusing an existing subkey lets a reinstall overwrite the old values
                        // instead of failing; CreateSubKey only runs when no entry exists yet.
                        appKey = unistallKey.OpenSubKey(UninstallGuidAsString, true) ?? unistallKey.CreateSubKey(UninstallGuidAsString);
                        if (appKey == null)
                        {
                            throw new Exception($"Unable to create uninstall key'{UninstallRegKeyPath}\\{UninstallGuidAsString}'");
                        }

                        appKey.SetValue("DisplayName", applicationDisplayName ?? "");
                        // ToString(4) needs all four version components; a Version built with
                        // fewer, e.g. new Version(1, 2), throws here, and the catch below rewraps
                        // that exception.
                        appKey.SetValue("ApplicationVersion", applicationVersion.ToString(4));
                        appKey.SetValue("Publisher", "Example Vendor");
                        appKey.SetValue("DisplayIcon", applicationExePath);
                        appKey.SetValue("DisplayVersion", applicationVersion.ToString(4));
                        appKey.SetValue("URLInfoAbout", "");
                        appKey.SetValue("Contact", "");
                        appKey.SetValue("InstallDate", DateTime.Now.ToString("yyyyMMdd"));
                        // When the link is not wanted, no UninstallString is written; a value left
                        // by an earlier call on the reused key stays in place.
                        if(addDeinstallLink)
                        {
                            appKey.SetValue("UninstallString", $"\"{applicationExePath}\" {UninstallParameter}");
                        }

                    }
                    finally
                    {
                        // Closing in finally releases the subkey handle even when a SetValue call
                        // throws.
                        if (appKey != null)
                        {
                            appKey.Close();
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Every failure inside, including the explicit throw above, is rewrapped with
                    // the original as InnerException.
                    throw new Exception($"An error occurred during installation of registry key {UninstallRegKeyPath}\\{UninstallGuidAsString}", exception);
                }

            }
        }

        /// <summary>
        /// Modifying an installation is not offered; calling this always throws.
        /// </summary>
        public void ModifyInstallation()
        {
            throw new Exception("ModifyInstallation not supported");
        }

        /// <summary>
        /// DeleteSubKey throws when the GUID subkey does not exist, so a second removal fails; the
        /// catch wraps that like any other error.
        /// </summary>
        public void RemoveFromAppsAndFeatures()
        {
            using (RegistryKey unistallKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(UninstallRegKeyPath, true))
            {
                if (unistallKey == null)
                {
                    throw new Exception($"Uninstall registry key not found {UninstallRegKeyPath}");
                }
                try
                {
                    unistallKey.DeleteSubKey(UninstallGuidAsString);
                }
                catch (Exception exception)
                {
                    throw new Exception($"An error occurred during deinstallation of registry key {UninstallRegKeyPath}\\{UninstallGuidAsString}", exception);
                }
            }
        }
    }
}

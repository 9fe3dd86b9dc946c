using System;
using System.Diagnostics;
using Microsoft.Win32;
using TordeRio.Dix.Tools.Installer.Registry;

namespace TordeRio.Dix.Tools.Installer.Registry
{
    /// <summary>
    /// Data package record of one application, stored in applicationName\DataInstallation below the
    /// Dix key in HKLM. Handles are opened lazily and cached until Close, and they reopen on
    /// next use.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ApplicationDataInstallationRegistry
    {
        /// <summary>
        /// Marks "no version". A missing key, a missing value and unparsable text all map to this
        /// value, and IsApplicationDataInstalled tests against it.
        /// </summary>
        private static readonly Version InvalidVersion = new Version(0, 0, 0, 0);

        const string InstalledDataVersionKeyName = "InstalledDataVersion";
        const string SpecialDataInstallerKeyName = "SpecialDataInstaller";
        const string InstalledDataContentKeyName = "InstalledDataContent";

        string applicationName;
        RegistryKey readRegKey = null;
        RegistryKey writeRegKey = null;

        public ApplicationDataInstallationRegistry(string applicationName)
        {
            this.applicationName = applicationName;
        }

        public void Close()
        {
            if (readRegKey != null)
            {
                readRegKey.Close();
                readRegKey = null;
            }

            if (writeRegKey != null)
            {
                writeRegKey.Close();
                writeRegKey = null;
            }
        }


        string DataInstallerKeyPath
        {
            get
            {
                // Built fresh on every call from applicationName. The cached read handle, the
                // cached write handle and DeinstallApplicationData all use this same path.
                return DixTools.AppendDirectorySeparator(@"SOFTWARE\TordeRio\Dix")
                    + applicationName + @"\DataInstallation";
            }
        }

        RegistryKey ReadRegKey
        {
            get
            {
                if (readRegKey == null)
                {
                    // Opened read-only. OpenSubKey returns null when the key is absent, and that
                    // null is stored, so the next access tries to open the key again.
                    readRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DataInstallerKeyPath, false);
                }
                return readRegKey;
            }
        }

        RegistryKey WriteRegKey
        {
            get
            {
                if (writeRegKey == null)
                {
                    // CreateSubKey opens the key writable and creates it, along with any missing
                    // parent keys, when needed.
                    writeRegKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(DataInstallerKeyPath);
                }
                if (writeRegKey == null)
                {
                    Trace.WriteLine("Error creating data Registry Key: " + DataInstallerKeyPath,
                        "ApplicationInstallationRegistry");
                }
                return writeRegKey;
            }

        }


        public static Version GetVersionFromString(string sversion)
        {
            try
            {
                return new Version(sversion);
            }
            catch
            {
                return InvalidVersion;
            }
        }


        Version GetVersionKey(string keyName)
        {
            if (ReadRegKey == null)
            {
                return InvalidVersion;
            }

            string sversion = (string)ReadRegKey.GetValue(keyName, "0.0.0.0");
            return GetVersionFromString(sversion);
        }


        void SetVersionKey(string keyName, Version ver)
        {
            if (WriteRegKey == null)
            {
                return;
            }

            // Stored as Version.ToString text, the same form that GetVersionFromString parses
            // back. The key is flushed right away so the value is committed.
            WriteRegKey.SetValue(keyName, ver.ToString());
            WriteRegKey.Flush();
        }

        void RemoveKey(string name)
        {
            if (WriteRegKey == null)
            {
                return;
            }
            // Deletes a single value, not a subkey. Passing false means a missing value is not
            // treated as an error.
            WriteRegKey.DeleteValue(name, false);

        }

        string GetStringKey(string keyName)
        {
            if (ReadRegKey == null)
            {
                return "";
            }

            return (string)ReadRegKey.GetValue(keyName, "");
        }

        void SetStringKey(string keyName, string val)
        {
            if (WriteRegKey == null)
            {
                return;
            }

            WriteRegKey.SetValue(keyName, val);
            WriteRegKey.Flush();
        }

        public Version InstalledDataVersion
        {
            get
            {
                return GetVersionKey(InstalledDataVersionKeyName);
            }
            set
            {
                SetVersionKey(InstalledDataVersionKeyName, value);
            }
        }

        public string SpecialDataInstaller
        {
            get
            {
                return GetStringKey(SpecialDataInstallerKeyName);
            }
            set
            {
                SetStringKey(SpecialDataInstallerKeyName, value);
            }
        }
        public string InstalledDataContent
        {
            get
            {
                return GetStringKey(InstalledDataContentKeyName);
            }
            set
            {
                SetStringKey(InstalledDataContentKeyName, value);
            }
        }

        public bool IsApplicationDataInstalled()
        {
            // Version equality compares values. A missing key, a missing value or unparsable text
            // all count as not installed.
            if (InstalledDataVersion == InvalidVersion)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public void DeinstallApplicationData()
        {
            // Deletes the whole DataInstallation subkey, and false means an absent key is not an
            // error. DeleteSubKey throws if the key still has subkeys. Cached handles stay open
            // until Close is called.
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(DataInstallerKeyPath, false);
        }
    }
}

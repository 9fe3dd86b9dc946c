/*
 * Keeps the installer's machine-wide registry state under HKLM\SOFTWARE. This covers the
 * InstallDirectory value on the root key, the root and AllApplications settings keys,
 * per-application settings keys, and string values on component keys whose paths come from
 * DixRegistry.GetComponentSettingsKeyName. The setters create the key if it is missing, write a
 * string, flush and close; the component-key getters open read-only and return "" or false when
 * the key or value is absent. The access-rights methods create a key, put its DACL into canonical
 * order, grant the world account a fixed set of rights, then reorder again and close the key.
 * CreateInstallDirectory and RemoveInstallDirectory pair up around the InstallDirectory value.
 */
namespace TordeRio.Dix.InstallerApplication.Registry
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using MsTrace = System.Diagnostics.Trace;
    using Microsoft.Win32;
    using TordeRio.Dix.Tools;
    using TordeRio.Dix.InstallerApplication.Data;


    internal class InstallerRegistry
    {
        /// <summary>
        /// Value names read from the installation component key by GetDixConfiguration and
        /// GetUserInteractiveMode.
        /// </summary>
        private const string DixConfigurationValueName = "DixConfiguration";
        private const string UserInteractiveValueName  = "UserInteractive";

        /////////////////////////////////////////////////////////////////////

        public static NTAccount GetAccountJeder()
        {
            // Translates the well-known world SID into an account name and wraps it in a new
            // NTAccount. Going through the SID instead of a fixed name gives the group's name as
            // the system spells it in its own language.
            return new NTAccount(new SecurityIdentifier(WellKnownSidType.WorldSid, null).Translate(typeof(NTAccount)).Value);
        }

        /////////////////////////////////////////////////////////////////////

        private static bool IsInstallDirectoryKeyPresent()
        {
            // True only when the root key exists and holds a non-empty InstallDirectory value. The
            // "" default makes a missing value count as absent.
            var keyRead = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TordeRio\\Dix", false);
            if (keyRead == null)
                return false;

            var installDirectoryValue = keyRead.GetValue("InstallDirectory", "");
            keyRead.Close();
            if (installDirectoryValue == null)
                return false;
            if (installDirectoryValue.ToString().Length == 0)
                return false;

            return true;
        }
        /////////////////////////////////////////////////////////////////////

        public static string GetInstallDirectory()
        {
            // Falls back to the default install directory from Globals when the root key or the
            // value is missing. Only a value read from the registry is passed through
            // AppendDirectorySeparator.
            var keyRead = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TordeRio\\Dix", false);
            if (keyRead == null)
                return Globals.Directories.GetDefaultInstallDirectory();
            
            var installDirectoryValue = keyRead.GetValue("InstallDirectory", Globals.Directories.GetDefaultInstallDirectory());
            keyRead.Close();
            if (installDirectoryValue == null)
                return Globals.Directories.GetDefaultInstallDirectory();

            return installDirectoryValue.ToString().AppendDirectorySeparator();
        }
        /////////////////////////////////////////////////////////////////////

        public static void CreateInstallDirectory()
        {
            // Takes one of three paths. When the Globals.SpecialInstaller check returns false, it
            // only creates Globals.Directories.GetInstallDirectory() and leaves the registry
            // alone. When an InstallDirectory value is already stored, it only makes sure that
            // directory exists. Otherwise it creates the default directory and records it as the
            // value.
            Trace.WriteLine("CreateInstallDirectory", "TelveRix");
            if (!Globals.SpecialInstaller.UseTordeRioDixInstallationDirRegValue())
            {
                var installDir = Globals.Directories.GetInstallDirectory();
                Trace.WriteLine("UseTordeRioDixInstallationDirRegValue false: ignore InstallDirectory reg value, create directory if it does not exist: " + installDir, "TelveRix");
                DixDirectory.Create(installDir);
                return;
            }
            // CreateSubKey opens the root key for writing and creates it first when absent, so the
            // key exists on both later paths.
            var keyWrite = Registry.LocalMachine.CreateSubKey("SOFTWARE\\TordeRio\\Dix");
            if (keyWrite == null)
            {
                Trace.WriteLine("ERROR: Could not create InstallDirectory registry Key", "TelveRix");
                return;
            }
            if (IsInstallDirectoryKeyPresent())
            {
                // An already stored directory is kept as it is and is never replaced by the
                // default.
                var installDirectoryValue = GetInstallDirectory();
                if (Directory.Exists(installDirectoryValue))
                    Trace.WriteLine("InstallDirectoryKey already present, installDirectory already exists: " + installDirectoryValue, "TelveRix");
                else
                {
                    DixDirectory.Create(installDirectoryValue);
                    Trace.WriteLine("InstallDirectoryKey already present, installDirectory does not exists and will be created: " + installDirectoryValue, "TelveRix");
                }
                keyWrite.Flush();
                keyWrite.Close();
                return;
            }
            var newInstallDir = Globals.Directories.GetDefaultInstallDirectory();
            Trace.WriteLine("InstallDirectoryKey not present, key and directory will be created: " + newInstallDir, "TelveRix");
            // The directory is created before its path is written, so a create that throws leaves
            // no InstallDirectory value behind.
            DixDirectory.Create(newInstallDir);
            keyWrite.SetValue("InstallDirectory", newInstallDir);
            
            keyWrite.Flush();
            keyWrite.Close();
        }
        /////////////////////////////////////////////////////////////////////

        public static void RemoveInstallDirectory()
        {
            // Deletes only the InstallDirectory value. The directory on disk and the root key
            // itself stay.
            Trace.WriteLine("RemoveInstallDirectory", "TelveRix");
            var keyWrite = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TordeRio\\Dix", true);
            if (keyWrite == null)
            {
                Trace.WriteLine("ERROR: Could not open DixRegistry.RootKey", "TelveRix");
                return;
            }
            // DeleteValue with only a name throws when the value is missing, so the presence check
            // comes first. An empty stored value counts as missing and is left in place.
            if (!IsInstallDirectoryKeyPresent())
            {
                keyWrite.Flush();
                keyWrite.Close();
                return;
            }
            keyWrite.DeleteValue("InstallDirectory");
            keyWrite.Flush();
            keyWrite.Close();
        }
        /////////////////////////////////////////////////////////////////////

        public static RegistryKey GetGlobalSettingsKey()
        {
            // Opens the AllApplications subkey of the root key read-only and returns null when it
            // is absent. A returned key must be closed by the caller.
            var keyPath = "SOFTWARE\\TordeRio\\Dix".AppendDirectorySeparator();
            keyPath = keyPath + "AllApplications";
            var key = Registry.LocalMachine.OpenSubKey(keyPath);

            if (key == null)
            {
                Trace.WriteLine("ERROR: Cannot open GlobalSettings keyPath: " + keyPath, "TelveRix");
                return null;
            }
            return key;
        }
        /////////////////////////////////////////////////////////////////////

        private static RegistryKey CreateGlobalRootKey()
        {
            // Makes sure the root key exists, closes that handle, then hands back a fresh writable
            // handle that the caller owns and must close.
            var keyPath = "SOFTWARE\\TordeRio\\Dix".AppendDirectorySeparator();
            var key = Registry.LocalMachine.CreateSubKey(keyPath);
            if (key == null)
            {
                Trace.WriteLine("ERROR: Cannot create GlobalSettings keyPath: " + keyPath, "TelveRix");
                return null;
            }
            key.Flush();
            key.Close();

            key = Registry.LocalMachine.OpenSubKey(keyPath, true);
            return key;
        }
        /////////////////////////////////////////////////////////////////////
        public static RegistryKey CreateGlobalSettingsKey()
        {
            // Follows the same create, close and reopen-for-write sequence as CreateGlobalRootKey,
            // for the AllApplications subkey.
            var keyPath = "SOFTWARE\\TordeRio\\Dix".AppendDirectorySeparator();
            keyPath = keyPath + "AllApplications";
            var key = Registry.LocalMachine.CreateSubKey(keyPath);
            if (key == null)
            {
                Trace.WriteLine("ERROR: Cannot create GlobalSettings keyPath: " + keyPath, "TelveRix");
                return null;
            }
            key.Flush();
            key.Close();
            
            key = Registry.LocalMachine.OpenSubKey(keyPath, true);
            return key;
        }

        /////////////////////////////////////////////////////////////////////
        public static RegistryKey CreateApplicationSettingsKey(string appName)
        {
            // Follows the same sequence for a per-application key named by appName directly under
            // the root key.
            var keyPath = "SOFTWARE\\TordeRio\\Dix".AppendDirectorySeparator();
            
            keyPath = keyPath + appName;
            var key = Registry.LocalMachine.CreateSubKey(keyPath);
            if (key == null)
            {
                Trace.WriteLine("ERROR: Cannot create ApplicationSettings keyPath: " + keyPath, "TelveRix");
                return null;
            }
            key.Flush();
            key.Close();
            
            key = Registry.LocalMachine.OpenSubKey(keyPath, true);
            return key;
        }
        /////////////////////////////////////////////////////////////////////
        
        public static void SetApplicationSettingsAccessRights(string applicationName)
        {
            // Canonicalizes without closing, grants the rights, then canonicalizes again with the
            // default withclose, which closes the key. When creation returns null, every step is
            // skipped.
            var key = CreateApplicationSettingsKey(applicationName);

            if (key != null)        
                CanonicalizeDacl(key, false);
            if (key != null)
                SetSettingsAccessRights(key);     
            if (key != null)
                CanonicalizeDacl(key);
        }

        /// <summary>
        /// Runs the same three steps on two keys. The root key gets the rule from
        /// SetRootSettingsAccessRights and AllApplications gets the rule from
        /// SetSettingsAccessRights. Each key is closed by its final CanonicalizeDacl call.
        /// </summary>
        public static void SetGlobalSettingsAccessRights()
        {
            var key = CreateGlobalRootKey();

            if (key != null)
                CanonicalizeDacl(key, false);
            if (key != null)
                SetRootSettingsAccessRights(key);
            if (key != null)
                CanonicalizeDacl(key);

            // The root handle was closed by the previous CanonicalizeDacl, so key is reused for
            // the new handle.
            key = CreateGlobalSettingsKey();
            if (key != null)
                CanonicalizeDacl(key, false);
            if (key != null)
                SetSettingsAccessRights(key);
            if (key != null)
                CanonicalizeDacl(key);
        }
        /////////////////////////////////////////////////////////////////////

        private static void SetSettingsAccessRights(RegistryKey key)
        {
            // Grants reading and setting values, creating, enumerating and deleting keys, change
            // notification and reading permissions, but not changing permissions or ownership.
            // SetAccessRule replaces the account's existing explicit allow rules instead of adding
            // to them.
            if (key == null)
                return;
          
            var regSecurity = key.GetAccessControl();
            var registryRights = RegistryRights.QueryValues |
                                 RegistryRights.SetValue |
                                 RegistryRights.CreateSubKey |
                                 RegistryRights.EnumerateSubKeys |
                                 RegistryRights.Notify |
                                 RegistryRights.Delete |
                                 RegistryRights.ReadPermissions;

            // ContainerInherit with PropagationFlags.None applies the rule to this key and lets
            // every subkey inherit it.
            var accessRule = new RegistryAccessRule(GetAccountJeder(), registryRights, 
                                                    InheritanceFlags.ContainerInherit, 
                                                    PropagationFlags.None,            
                                                    AccessControlType.Allow);            
            regSecurity.SetAccessRule(accessRule);
            key.SetAccessControl(regSecurity);
        }
        /////////////////////////////////////////////////////////////////////

        private static void SetRootSettingsAccessRights(RegistryKey key)
        {
            // Uses the same rights as SetSettingsAccessRights; only the propagation differs.
            if (key == null)
                return;

            var regSecurity = key.GetAccessControl();
            var registryRights = RegistryRights.QueryValues |
                                 RegistryRights.SetValue |
                                 RegistryRights.CreateSubKey |
                                 RegistryRights.EnumerateSubKeys |
                                 RegistryRights.Notify |
                                 RegistryRights.Delete |
                                 RegistryRights.ReadPermissions;

            // rights apply to subkeys only, not to the root key itself
            var accessRule = new RegistryAccessRule(GetAccountJeder(), registryRights,
                                                    InheritanceFlags.ContainerInherit,
                                                    PropagationFlags.InheritOnly,
                                                    AccessControlType.Allow);
            regSecurity.SetAccessRule(accessRule);
            key.SetAccessControl(regSecurity);
        }
        /////////////////////////////////////////////////////////////////////

        public static void ShowGlobalSettingsSecurity()
        {
            // Traces the current rules of the AllApplications key for diagnosis.
            var keyGlobalSettings = GetGlobalSettingsKey();
            ShowSecurity(keyGlobalSettings.GetAccessControl());
            keyGlobalSettings.Close();
        }
        /////////////////////////////////////////////////////////////////////

        public static void ShowSecurity(RegistrySecurity security)
        {
            // Lists both explicit and inherited rules, one block per rule, with identities
            // translated to account names.
            MsTrace.WriteLine("\r\nCurrent access rules:\r\n");

            foreach (RegistryAccessRule rule in security.GetAccessRules(true, true, typeof(NTAccount)))
            {
                MsTrace.WriteLine(string.Format("        User: {0}", rule.IdentityReference));
                MsTrace.WriteLine(string.Format("        Type: {0}", rule.AccessControlType));
                MsTrace.WriteLine(string.Format("      Rights: {0}", rule.RegistryRights));
                MsTrace.WriteLine(string.Format(" Inheritance: {0}", rule.InheritanceFlags));
                MsTrace.WriteLine(string.Format(" Propagation: {0}", rule.PropagationFlags));
                MsTrace.WriteLine(string.Format("   Inherited? {0}", rule.IsInherited));
                MsTrace.WriteLine("");
            }
        }
        /////////////////////////////////////////////////////////////////////
        public static void SetRegistryInstallComponentsOnNextApplicationStart(string application)
        {
            // Writes the string "true" under the application's component key and creates the key
            // when needed.
            var registryName   = "InstallComponentsOnNextApplicationStart";
            var registryPath   = DixRegistry.GetComponentSettingsKeyName(application, "TelveRix");

            var keyWrite = Registry.LocalMachine.CreateSubKey(registryPath);

            if (keyWrite == null)
                return;

            keyWrite.SetValue(registryName, "true");

            keyWrite.Flush();
            keyWrite.Close();
        }

        public static void SetRegistryInstallComponentsOnNextApplicationStartType(string application, string type)
        {
            // Stores the caller's type string on the same key as the flag written by
            // SetRegistryInstallComponentsOnNextApplicationStart.
            var registryName   = "InstallComponentsOnNextApplicationStartType";
            var registryPath   = DixRegistry.GetComponentSettingsKeyName(application, "TelveRix");

            var keyWrite = Registry.LocalMachine.CreateSubKey(registryPath);

            if (keyWrite == null)
                return;

            keyWrite.SetValue(registryName, type);

            keyWrite.Flush();
            keyWrite.Close();
        }

        public static void SetInstallerLastError(int error)
        {
            // The code is stored as text, so error 5 becomes "5".
            const string registryName   = "LastError";
            var registryPath   = DixRegistry.GetComponentSettingsKeyName("TelveRixApplication", "Installation");

            var keyWrite = Registry.LocalMachine.CreateSubKey(registryPath);

            if (keyWrite == null)
                return;

            keyWrite.SetValue(registryName, error.ToString());

            keyWrite.Flush();
            keyWrite.Close();
        }

        public static string GetDixConfiguration()
        {
            // Returns "" when the key or the value is missing; the cast expects a string value.
            const string registryName   = DixConfigurationValueName;
            var registryPath   = DixRegistry.GetComponentSettingsKeyName("TelveRixApplication", "Installation");

            var keyRead = Registry.LocalMachine.OpenSubKey(registryPath);

            if (keyRead == null)
                return "";

            var configType = (string)keyRead.GetValue(registryName, "");
            
            keyRead.Close();
            
            return configType;
        }

        private static string GetInstallationRegistryValue(string valueName)
        {
            // Shared read path for values on the Installation key. GetUserInteractiveMode reads
            // UserInteractive through it.
            var registryPath   = DixRegistry.GetComponentSettingsKeyName("TelveRixApplication", "Installation");

            var keyRead = Registry.LocalMachine.OpenSubKey(registryPath);

            if (keyRead == null)
                return "";

            var configType = (string)keyRead.GetValue(valueName, "");
            
            keyRead.Close();
            
            return configType;
        }

        public static string GetUserInteractiveMode()
        {
            return GetInstallationRegistryValue(UserInteractiveValueName);
        }

        private static string GetSystemPrepareRegistryName(SystemPrepareStates state)
        {
            // The enum value's ToString is appended, so each state gets its own value name; a
            // member named X maps to SystemPrepareDoneX.
            return "SystemPrepareDone" + state;
        }

        public static void SetSystemPrepareStateDone(SystemPrepareStates state, bool flag)
        {
            // bool.ToString writes "True" or "False", and GetSystemPrepareStateDone lowercases the
            // value before comparing, so the pair round-trips.
            var registryName   = GetSystemPrepareRegistryName(state);
            var registryPath   = DixRegistry.GetComponentSettingsKeyName("TelveRixApplication", "Installation");

            var keyWrite = Registry.LocalMachine.CreateSubKey(registryPath);

            if (keyWrite == null)
                return;

            keyWrite.SetValue(registryName, flag.ToString());

            keyWrite.Flush();
            keyWrite.Close();
        }

        public static bool GetSystemPrepareStateDone(SystemPrepareStates state)
        {
            var registryName   = GetSystemPrepareRegistryName(state);
            var registryPath   = DixRegistry.GetComponentSettingsKeyName("TelveRixApplication", "Installation");

            var keyRead = Registry.LocalMachine.OpenSubKey(registryPath);

            if (keyRead == null)
                return false;

            // A missing key or value reads as false. Only "true" in any casing yields true, so
            // "True" gives true and "yes" gives false.
            var value = (string)keyRead.GetValue(registryName, "false");

            keyRead.Close();

            if (value.ToLower() == "true")
                return true;
            return false;
        }

        public static void SetInstallerInstalledVersion(string version)
        {
            // Overwrites any version string stored earlier.
            const string registryName   = "InstalledVersion";
            var registryPath   = DixRegistry.GetComponentSettingsKeyName("TelveRixApplication", "Installation");

            var keyWrite = Registry.LocalMachine.CreateSubKey(registryPath);

            if (keyWrite == null)
                return;

            keyWrite.SetValue(registryName, version);

            keyWrite.Flush();
            keyWrite.Close();
        }

        public static void SetLastUsedInstallationVariant(string installationVariant)
        {
            // Paired with GetLastUsedInstallationVariant, which reads the same value name from the
            // same key.
            const string registryName   = "LastUsedInstallationVariant";
            var registryPath   = DixRegistry.GetComponentSettingsKeyName("TelveRixApplication", "Installation");

            var keyWrite = Registry.LocalMachine.CreateSubKey(registryPath);

            if (keyWrite == null)
                return;

            keyWrite.SetValue(registryName, installationVariant);

            keyWrite.Flush();
            keyWrite.Close();
        }

        public static string GetLastUsedInstallationVariant()
        {
            const string registryName   = "LastUsedInstallationVariant";
            var registryPath   = DixRegistry.GetComponentSettingsKeyName("TelveRixApplication", "Installation");

            var keyRead = Registry.LocalMachine.OpenSubKey(registryPath);

            if (keyRead == null)
                return "";

            var value = (string)keyRead.GetValue(registryName, "");

            keyRead.Close();

            return value;
        }
        /////////////////////////////////////////////////////////////////////
        private static void CanonicalizeDacl(RegistryKey keyset, bool withclose = true)
        {
          // Reorders the DACL into canonical form: explicit deny, explicit deny-object, explicit
          // allow, explicit allow-object, then inherited ACEs, each group keeping its original
          // relative order. Only the access section is read and written. With withclose set, the
          // key is flushed and closed on every normal return, including the already-canonical and
          // abort paths. Callers that keep using the key pass false.
          var objectSecurity = keyset.GetAccessControl(AccessControlSections.Access);
          if (objectSecurity == null)
          {
              throw new ArgumentNullException("objectSecurity");
          }
          // An ACL that is already canonical is left untouched and nothing is written.
          if (objectSecurity.AreAccessRulesCanonical)
          {
              if (withclose)
              {
                  keyset.Flush();
                  keyset.Close();
              }
              return;
          }
          // The DACL is copied into a RawSecurityDescriptor through its SDDL text so its ACEs can
          // be listed and placed in any order.
          var rawSecurityDescriptor = new RawSecurityDescriptor(objectSecurity.GetSecurityDescriptorSddlForm(AccessControlSections.Access));
          var explicitDenyAces = new List<CommonAce>();
          var explicitDenyObjectAces = new List<CommonAce>();
          var inheritedAces = new List<CommonAce>();
          var explicitAllowAces = new List<CommonAce>();
          var explicitAllowObjectAces = new List<CommonAce>();
          var enumerator = rawSecurityDescriptor.DiscretionaryAcl.GetEnumerator();
          while (enumerator.MoveNext())
          {
            var aceBase = (CommonAce) enumerator.Current;
            // Inherited ACEs go into one group whatever their type, and explicit ones are sorted
            // by type. For example, [inherited allow A, explicit allow B, explicit deny C] becomes
            // [C, B, A].
            if ((aceBase.AceFlags & AceFlags.Inherited) == AceFlags.Inherited)
              inheritedAces.Add(aceBase);
            else if (aceBase.AceType == AceType.AccessAllowed)
              explicitAllowAces.Add(aceBase);
            else if (aceBase.AceType == AceType.AccessDenied)
              explicitDenyAces.Add(aceBase);
            else if (aceBase.AceType == AceType.AccessAllowedObject)
              explicitAllowObjectAces.Add(aceBase);
            else if (aceBase.AceType == AceType.AccessDeniedObject)
              explicitDenyObjectAces.Add(aceBase);
          }
          // Every lambda below captures and increments aceIndex, so the five groups fill
          // consecutive slots one after another.
          int aceIndex = 0;
          var rawAcl = new RawAcl(rawSecurityDescriptor.DiscretionaryAcl.Revision, rawSecurityDescriptor.DiscretionaryAcl.Count);
          explicitDenyAces.ForEach(new Action<CommonAce>(x => rawAcl.InsertAce(aceIndex++, x)));
          explicitDenyObjectAces.ForEach(new Action<CommonAce>(x => rawAcl.InsertAce(aceIndex++, x)));
          explicitAllowAces.ForEach(new Action<CommonAce>(x => rawAcl.InsertAce(aceIndex++, x)));
          explicitAllowObjectAces.ForEach(new Action<CommonAce>(x => rawAcl.InsertAce(aceIndex++, x)));
          inheritedAces.ForEach(new Action<CommonAce>(x => rawAcl.InsertAce(aceIndex++, x)));
          // An explicit ACE of any other type lands in no group, which makes aceIndex smaller than
          // the original count. The method then traces and returns without writing anything, so
          // that ACE is never dropped.
          if (aceIndex != rawSecurityDescriptor.DiscretionaryAcl.Count)
          {
            Trace.WriteLine("The DACL cannot be canonicalized since it would potentially result in a loss of information");
            if (withclose)
            {
                keyset.Flush();
                keyset.Close();
            }
            return;
          }
          // Only when every ACE was placed is the rebuilt DACL written back through SDDL and
          // applied to the key.
          rawSecurityDescriptor.DiscretionaryAcl = rawAcl;
          objectSecurity.SetSecurityDescriptorSddlForm(rawSecurityDescriptor.GetSddlForm(AccessControlSections.Access), AccessControlSections.Access);
          keyset.SetAccessControl(objectSecurity);
          if (withclose)
          {
              keyset.Flush();
              keyset.Close();
          }
        }

        /////////////////////////////////////////////////////////////////////
    }
}

/*
 * Checks an extension dll in a fixed order, loads it, creates its extension object, confirms that
 * the application it names is installed and then writes or deletes that extension's registration
 * key. Each failing check is traced by Report and its code is returned at once, so no later step
 * runs after a failure. Both directions share every check up to the registry write; the register
 * flag only picks the error codes and whether the key is written or deleted.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.Interfaces.ApplicationExtension;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.Installer.Registry;

namespace TordeRio.Dix.InstallerApplication.Installer
{
    /// <summary>
    /// Registers (-registerae=&lt;dll&gt;) or unregisters (-unregisterae=&lt;dll&gt;) an application
    /// extension: the dll &lt;name&gt;.dll holds the class &lt;name&gt;, which implements IApplicationExtension.
    /// The registration is the key ApplicationExtensions\&lt;ApplicationExtensionName&gt; below the
    /// extended application's Dix key. The checks run in this order; the first that fails gives the
    /// result.
    /// </summary>
    class ApplicationExtensionInstaller
    {
        public const string ApplicationExtensionsKeyName = "ApplicationExtensions";

        /// <summary>
        /// An empty name returns its code without a trace line, unlike every later failure, which
        /// goes through Report.
        /// </summary>
        public static TelveRixApplicationErrorCodes Register(string dllFile, bool register)
        {
            if (dllFile.Length == 0)
            {
                return register ? TelveRixApplicationErrorCodes.ERR_REGISTER_APPLICATION_EXTENSION_DLLFILE_MISSING : TelveRixApplicationErrorCodes.ERR_UNREGISTER_APPLICATION_EXTENSION_DLLFILE_MISSING;
            }
            // The extension test ignores case, so "tools\Ext.DLL" passes, while ".dll" fails
            // because its name without the extension is empty.
            if (dllFile.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || !Path.GetExtension(dllFile).Equals(".dll", StringComparison.OrdinalIgnoreCase) || Path.GetFileNameWithoutExtension(dllFile).Length == 0)
            {
                return Report(TelveRixApplicationErrorCodes.ApplicationExtensionDllNameInvalid, dllFile);
            }
            // A relative path is resolved against the current directory here, so the existence
            // check and the stored DllFile value both use the absolute path.
            dllFile = Path.GetFullPath(dllFile);
            if (!File.Exists(dllFile))
            {
                return Report(TelveRixApplicationErrorCodes.ApplicationExtensionDllNotFound, dllFile);
            }

            object extensionObject;
            try
            {
                // CreateInstance looks the type up by its full name and returns null when no type
                // matches, so the class name must equal the dll's file name.
                extensionObject = Assembly.LoadFrom(dllFile).CreateInstance(Path.GetFileNameWithoutExtension(dllFile));
            }
            catch (Exception e)
            {
                DixTrace.WriteException(e, "ApplicationExtensionInstaller");
                extensionObject = null;
            }
            if (extensionObject == null)
            {
                return Report(TelveRixApplicationErrorCodes.CouldNotCreateApplicationExtensionObject, dllFile);
            }
            IApplicationExtension extension = extensionObject as IApplicationExtension;
            if (extension == null)
            {
                return Report(TelveRixApplicationErrorCodes.ApplicationExtensionDoesNotImplementIApplicationExtension, dllFile);
            }

            // A null name becomes empty and counts as not installed; the registry object is still
            // created and closed in that case.
            string applicationName = extension.ExtendedApplicationName ?? "";
            ApplicationInstallationRegistry appReg = new ApplicationInstallationRegistry(applicationName);
            bool installed = applicationName.Length > 0 && appReg.IsApplicationInstalled();
            appReg.Close();
            if (!installed)
            {
                return Report(TelveRixApplicationErrorCodes.ApplicationExtensionApplicationIsNotValid, applicationName);
            }

            try
            {
                // Any exception from opening the key, writing values or deleting is caught below
                // and becomes the Could-not code for the chosen direction.
                using (RegistryKey extensionsKey = DixRegistry.OpenComponentSettingsKeyName(applicationName, ApplicationExtensionsKeyName, true))
                {
                    if (register)
                    {
                        // CreateSubKey also opens an existing key, so registering the same
                        // extension again overwrites its four values.
                        using (RegistryKey key = extensionsKey.CreateSubKey(extension.ApplicationExtensionName))
                        {
                            key.SetValue("DllFile", dllFile);
                            key.SetValue("DisplayName", extension.ApplicationExtensionDisplayName ?? "");
                            key.SetValue("Version", extension.ApplicationExtensionVersion ?? "");
                            key.SetValue("InterfaceVersion", extension.ApplicationExtensionInterfaceVersion ?? "");
                        }
                    }
                    else
                    {
                        // Deleting a key that does not exist throws, so unregistering an extension
                        // that was never registered ends with
                        // CouldNotUnregisterApplicationExtension.
                        extensionsKey.DeleteSubKeyTree(extension.ApplicationExtensionName);
                    }
                }
            }
            catch (Exception e)
            {
                DixTrace.WriteException(e, "ApplicationExtensionInstaller");
                return Report(register ? TelveRixApplicationErrorCodes.CouldNotRegisterApplicationExtension : TelveRixApplicationErrorCodes.CouldNotUnregisterApplicationExtension, extension.ApplicationExtensionName);
            }
            Trace.WriteLine((register ? "Registered" : "Unregistered") + " application extension " + extension.ApplicationExtensionName + " of " + applicationName + ": " + dllFile, "ApplicationExtensionInstaller");
            return TelveRixApplicationErrorCodes.Ok;
        }

        /// <summary>
        /// Returns the code it is given, so every failing check above can be a single return
        /// statement.
        /// </summary>
        private static TelveRixApplicationErrorCodes Report(TelveRixApplicationErrorCodes code, string subject)
        {
            Trace.WriteLine("ERROR: " + code + ": " + subject, "ApplicationExtensionInstaller");
            return code;
        }
    }
}

// Stand-in for the customer libraries TordeRio.Dix.Special.JALDANIA, .QUAVANIA and .LanroVel, which
// are not part of the project: the values the special installers read and write, kept in HKLM
// under SOFTWARE\<customer>, and the customer folders below ProgramFiles.
using System;
using System.IO;
using Microsoft.Win32;

namespace TordeRio.Dix.Special
{
    static class CustomerRegistry
    {
        public static string GetValue(string keyPath, string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath, false))
            {
                return key == null ? "" : (key.GetValue(name, "") as string ?? "");
            }
        }

        public static void SetValue(string keyPath, string name, string value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyPath))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// ProgramFiles\<sub>\ (CommonApplicationData where the system has no ProgramFiles folder).
        /// </summary>
        public static string ProgramFilesDirectory(string sub)
        {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            if (root.Length == 0)
            {
                root = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }
            return Path.Combine(root, sub) + Path.DirectorySeparatorChar;
        }
    }
}

namespace TordeRio.Dix.Special.JALDANIA
{
    using TordeRio.Dix.Special;

    static class JALDANIARegistry
    {
        public const string RootKey = @"SOFTWARE\JALDANIA\Messtechnik";
        public const string ApplicationInstaller = "ApplicationInstaller";

        public static string MeasurementSoftwareVersion
        {
            get { return CustomerRegistry.GetValue(RootKey, "MeasurementSoftwareVersion"); }
            set { CustomerRegistry.SetValue(RootKey, "MeasurementSoftwareVersion", value); }
        }

        public static string MeasurementDataVersion
        {
            get { return CustomerRegistry.GetValue(RootKey, "MeasurementDataVersion"); }
            set { CustomerRegistry.SetValue(RootKey, "MeasurementDataVersion", value); }
        }
    }

    /// <summary>
    /// Status of one tool run under SOFTWARE\JALDANIA\&lt;product&gt;\&lt;tool&gt;.
    /// </summary>
    class PiwisTesterTools
    {
        private readonly string tool;
        private readonly string caller;
        private string keyPath;

        public PiwisTesterTools(string tool, string caller)
        {
            this.tool = tool;
            this.caller = caller;
        }

        public void InitializeJALDANIARegistry(string product)
        {
            keyPath = @"SOFTWARE\JALDANIA\" + product + @"\" + tool;
            CustomerRegistry.SetValue(keyPath, "Caller", caller);
            CustomerRegistry.SetValue(keyPath, "Status", "Running");
            CustomerRegistry.SetValue(keyPath, "ExitCode", "");
        }

        public void SetExitValuesInJALDANIARegistry(int exitCode)
        {
            if (keyPath == null)
            {
                return;
            }
            CustomerRegistry.SetValue(keyPath, "ExitCode", exitCode.ToString());
            CustomerRegistry.SetValue(keyPath, "Status", exitCode == 0 ? "Succeeded" : "Failed");
        }
    }

    static class JALDANIADirectories
    {
        public static string ProgramFilesMesstechnik
        {
            get { return CustomerRegistry.ProgramFilesDirectory("Messtechnik"); }
        }

        public static string LogFiles
        {
            get { return ProgramFilesMesstechnik + "LogFiles" + System.IO.Path.DirectorySeparatorChar; }
        }

        public static string InstallationLogFiles
        {
            get { return LogFiles + "Installation" + System.IO.Path.DirectorySeparatorChar; }
        }
    }
}

namespace TordeRio.Dix.Special.QUAVANIA
{
    using TordeRio.Dix.Special;

    static class QUAVANIARegistry
    {
        public const string RootKey = @"SOFTWARE\QUAVANIA\Messtechnik";

        public static string InstallationExitCode
        {
            get { return CustomerRegistry.GetValue(RootKey, "InstallationExitCode"); }
            set { CustomerRegistry.SetValue(RootKey, "InstallationExitCode", value); }
        }

        public static string MeasurementSoftwareVersion
        {
            get { return CustomerRegistry.GetValue(RootKey, "MeasurementSoftwareVersion"); }
            set { CustomerRegistry.SetValue(RootKey, "MeasurementSoftwareVersion", value); }
        }
    }

    static class QUAVANIADirectories
    {
        public static string ProgramFilesMesstechnik
        {
            get { return CustomerRegistry.ProgramFilesDirectory("Messtechnik"); }
        }

        public static string LogFiles
        {
            get { return ProgramFilesMesstechnik + "LogFiles" + System.IO.Path.DirectorySeparatorChar; }
        }

        public static string InstallationLogFiles
        {
            get { return LogFiles + "Installation" + System.IO.Path.DirectorySeparatorChar; }
        }
    }
}

namespace TordeRio.Dix.Special.LanroVel
{
    using TordeRio.Dix.Special;

    static class MMRegistry
    {
        public const string RootKey = @"SOFTWARE\LanroVel\MM";

        /// <summary>
        /// Marks the system as installed by the LanroVel installer.
        /// </summary>
        public static void SetLanroVelInstallation()
        {
            CustomerRegistry.SetValue(RootKey, "LanroVelInstallation", "True");
        }
    }
}

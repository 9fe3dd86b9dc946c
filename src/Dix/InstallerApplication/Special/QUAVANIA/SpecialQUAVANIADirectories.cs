using System;
using System.Diagnostics;
using System.IO;
using TordeRio.Dix.InstallerApplication.Special.QUAVANIA;
using Microsoft.Win32;
using TordeRio.Dix.Special.QUAVANIA;
using TordeRio.Dix.Tools;


namespace TordeRio.Dix.InstallerApplication.Special.QUAVANIA
{
    /// <summary>
    /// Special class implementing the Special Directories interface
    /// containing special knowledge about what the QUAVANIA company wants
    /// to be installed and where.
    /// </summary>
    internal class SpecialQUAVANIADirectories : SpecialDirectoriesBase
    {
        /// <summary>
        /// Stays Unknown until GetLoggingDirectory first runs; after that the stored result is
        /// returned, including a stored null.
        /// </summary>
        public LoggingDirStatus LoggingDirStatus = LoggingDirStatus.Unknown;


        /// <summary>
        /// Get the QUAVANIA specific application directory.
        /// </summary>
        /// <returns></returns>
        public override string GetInstallDirectory()
        {
            return GetDefaultInstallDirectory();
        }

        /// <summary>
        /// Default installation is the QUAVANIA specific ProgramFiles\Messtechnik directory
        /// </summary>
        /// <returns>InstallationSourceSubDir</returns>
        public override string GetDefaultInstallDirectory()
        {
            return GetDefaultInstallDirectory(base.GetDefaultInstallDirectory());
        }

        public override string GetInstallLoggingDirectory(string componentName)
        {
            // Falls back to the base logging directory when the QUAVANIA one is unavailable.
            string loggingDir = GetLoggingDirectory();

            if (loggingDir == null)
            {
                loggingDir = base.GetInstallLoggingDirectory(componentName);
            }

            return loggingDir;
        }


        /// <summary>
        /// Event handler called by installer application indicating primary logic initialized.
        /// </summary>
        /// <returns>ERROR_SUCCESS if called successfully, otherwise non zero error code</returns>
        public override int InstallerStartedAndLoggingInitialized()
        {
            try
            {
                // Failures are only traced; the method always reports success.
                UpdateInstallDirectoryRegKey(Globals.Directories.GetDefaultInstallDirectory());
                Globals.Directories.ReportLoggingDirectoryStatus();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message, LogName);
            }

            return 0; // ERROR_SUCCESS;
        }
        private static string LogName = "SpecialQUAVANIADirectories";

        public string GetLoggingDirectory()
        {
            try
            {
                // Creation is tried only once; a failed result is kept and not retried.
                if (LoggingDirStatus != LoggingDirStatus.Unknown)
                {
                    // return buffered value
                    return loggingDir;
                }

                // create logging directory, might not exist in case of initial installation
                DixDirectory.Create(QUAVANIADirectories.InstallationLogFiles);

                if (Directory.Exists(QUAVANIADirectories.InstallationLogFiles))
                {
                    LoggingDirStatus = LoggingDirStatus.QUAVANIALoggingDirExists;
                    loggingDir = QUAVANIADirectories.InstallationLogFiles;
                    return loggingDir;
                }
                else
                {
                    LoggingDirStatus = LoggingDirStatus.QUAVANIALoggingDirDoesNotExists;
                }
            }
            catch
            {
                LoggingDirStatus = LoggingDirStatus.QUAVANIALoggingDirException;
            }

            // return null to indicate that logging directory could not be found
            return null;
        }

        private string loggingDir = null;

        public override void ReportLoggingDirectoryStatus()
        {
            Trace.WriteLine("LoggingDirectoryStatus                 = " + LoggingDirStatus.ToString(), LogName);

            if (loggingDir == null)
            {
                Trace.WriteLine("LoggingDirectory is null", LogName);
            }
            else
            {
                Trace.WriteLine("LoggingDirectory = " + loggingDir, LogName);
            }
        }

        public override void CreateApplicationLoggingDirectory()
        {
            // create logging directory, might not exist in case of initial installation
            DixDirectory.Create(QUAVANIADirectories.LogFiles);

            if (Directory.Exists(QUAVANIADirectories.LogFiles))
            {
                Trace.WriteLine("ApplicationLoggingDirectory created: " + QUAVANIADirectories.LogFiles, LogName);
            }
            else
            {
                Trace.WriteLine("ApplicationLoggingDirectory could not be created: " + QUAVANIADirectories.LogFiles, LogName);
            }
        }

        static public void UpdateInstallDirectoryRegKey(String defaultDir)
        {
            // weil der Key in HKEY_LOCAL_MACHINE vorliegen darf
            var Dix = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\TordeRio\\Dix", true);
            // Without the HKLM Dix key nothing is written.
            if (Dix == null)
            {
                Trace.WriteLine("DixRegistry.RootKey not available", LogName);
                return;
            }
            string newInstallDirectory = defaultDir;
            string strInstDir = (string)Dix.GetValue("InstallDirectory", "");
            Trace.WriteLine("DixRegistry.InstallDirectoryKey current value is " + strInstDir, LogName);
            // Always overwritten; the previous value is used only for logging.
            Dix.SetValue("InstallDirectory", newInstallDirectory);
            Dix.Close();
            Trace.WriteLine("DixRegistry.InstallDirectoryKey set to " + newInstallDirectory, LogName);
        }

        private string dir = null;
        /// <summary>
        /// QUAVANIA specific ProgramFiles\Messtechnik directory.
        /// </summary>
        /// <param name="defaultDir"></param>
        /// <returns></returns>
        public string GetDefaultInstallDirectory(string defaultDir)
        {
            // The first result is cached, so later defaultDir arguments have no effect.
            if (dir != null)
            {
                return dir;
            }

            dir = QUAVANIADirectories.ProgramFilesMesstechnik;

            try
            {
                if (!Directory.Exists(dir))
                {
                    Trace.WriteLine("ProgramFilesMesstechnik does not exist, creating: " + dir, LogName);
                    DixDirectory.Create(dir);
                }

                if (Directory.Exists(dir))
                {
                    Trace.WriteLine("ProgramFilesMesstechnik exits: " + dir, LogName);
                    return dir;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception " + e.Message, LogName);
            }

            // Reached when creation failed or threw; the fallback is cached.
            dir = defaultDir;
            Trace.WriteLine("ProgramFilesMesstechnik could not be created, using default install directory: " + dir, LogName);

            return dir;
        }

    }
}

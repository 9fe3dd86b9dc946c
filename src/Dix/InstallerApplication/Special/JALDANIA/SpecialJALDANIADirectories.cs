using TordeRio.Dix.InstallerApplication.Special.JALDANIA;
using TordeRio.Dix.Special.JALDANIA;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;


namespace TordeRio.Dix.InstallerApplication.Special.JALDANIA
{
    using Tools = TordeRio.Dix.Tools;
    /// <summary>
    /// Special class implementing the Special Directories interface
    /// containing special knowledge about what the JALDANIA company wants
    /// to be installed and where.
    /// </summary>
    internal class SpecialJALDANIADirectories : SpecialDirectoriesBase
    {
        /// <summary>
        /// Stays Unknown until GetLoggingDirectory first runs; any other value makes later calls
        /// return the stored result, which includes a stored null after failure.
        /// </summary>
        public LoggingDirStatus LoggingDirStatus = LoggingDirStatus.Unknown;


        /// <summary>
        /// Get the JALDANIA specific application directory.
        /// </summary>
        /// <returns></returns>
        public override string GetInstallDirectory()
        {
            return GetDefaultInstallDirectory();
        }

        /// <summary>
        /// Default installation is the JALDANIA specific ProgramFiles\Messtechnik directory
        /// </summary>
        /// <returns>InstallationSourceSubDir</returns>
        public override string GetDefaultInstallDirectory()
        {
            return GetDefaultInstallDirectory(base.GetDefaultInstallDirectory());
        }

        public override string GetInstallLoggingDirectory(string componentName)
        {
            // Falls back to the base logging directory when the JALDANIA one could not be created.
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
                // Runs inside a try so that a registry failure never changes the success result;
                // the method always returns 0.
                UpdateInstallDirectoryRegKey(Globals.Directories.GetDefaultInstallDirectory());
                Globals.Directories.ReportLoggingDirectoryStatus();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message, LogName);
            }

            return 0; // ERROR_SUCCESS;
        }
        private static string LogName = "SpecialJALDANIADirectories";

        public string GetLoggingDirectory()
        {
            try
            {
                // The directory is created at most once per instance; a failed attempt is not
                // retried.
                if(LoggingDirStatus != LoggingDirStatus.Unknown)
                {
                    // return buffered value
                    return loggingDir;
                }

                // create logging directory, might not exist in case of initial installation
                Tools.DixDirectory.Create(JALDANIADirectories.InstallationLogFiles);

                if (Directory.Exists(JALDANIADirectories.InstallationLogFiles))
                {
                    LoggingDirStatus = LoggingDirStatus.JALDANIALoggingDirExists;
                    loggingDir = JALDANIADirectories.InstallationLogFiles;
                    return loggingDir;
                }
                else
                {
                    LoggingDirStatus = LoggingDirStatus.JALDANIALoggingDirDoesNotExists;
                }
            }
            catch
            {
                LoggingDirStatus = LoggingDirStatus.JALDANIALoggingDirException;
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
            Tools.DixDirectory.Create(JALDANIADirectories.LogFiles);

            if (Directory.Exists(JALDANIADirectories.LogFiles))
            {               
                Trace.WriteLine("ApplicationLoggingDirectory created: " + JALDANIADirectories.LogFiles, LogName);
            }
            else
            {
                Trace.WriteLine("ApplicationLoggingDirectory could not be created: " + JALDANIADirectories.LogFiles, LogName);
            }
        }

        static public void UpdateInstallDirectoryRegKey(String defaultDir)
        {
            // Opened writable under HKLM, which needs administrative rights; a missing key is
            // traced and nothing is written.
            RegistryKey DixKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\TordeRio\\Dix", true);

            if (DixKey == null)
            {
                Trace.WriteLine("DixRegistry.RootKey not available", LogName);
                return;
            }

            string NewInstallDirectory = defaultDir;
            string CurInstallDirectory = (string)DixKey.GetValue("InstallDirectory", "");

            Trace.WriteLine("DixRegistry.InstallDirectoryKey current value is " + CurInstallDirectory, LogName);

            // Always overwritten with the given directory; the old value is read only for the log.
            DixKey.SetValue("InstallDirectory", NewInstallDirectory);
            DixKey.Close();

            Trace.WriteLine("DixRegistry.InstallDirectoryKey set to " + NewInstallDirectory, LogName);
        }

        private string dir = null;
        /// <summary>
        /// JALDANIA specific ProgramFiles\Messtechnik directory.
        /// </summary>
        /// <param name="defaultDir"></param>
        /// <returns></returns>
        public string GetDefaultInstallDirectory(string defaultDir)
        {
            // Cached after the first call, so the defaultDir passed on later calls is ignored.
            if (dir != null)
            {
                return dir;
            }

            dir = JALDANIADirectories.ProgramFilesMesstechnik;

            try
            {
                if (!Directory.Exists(dir))
                {
                    Trace.WriteLine("ProgramFilesMesstechnik does not exist, creating: " + dir, LogName);
                    Tools.DixDirectory.Create(dir);
                }

                if (Directory.Exists(dir))
                {
                    Trace.WriteLine("ProgramFilesMesstechnik exits: " + dir, LogName);
                    return dir;
                }
            }
            catch(Exception e)
            {
                Trace.WriteLine("Exception " + e.Message, LogName);
            }

            // Reached if creating the directory failed or threw; the fallback is then cached as
            // well.
            dir = defaultDir;
            Trace.WriteLine("ProgramFilesMesstechnik could not be created, using default installdirectory: " + dir, LogName);
            
            return dir;
        }

    }
}

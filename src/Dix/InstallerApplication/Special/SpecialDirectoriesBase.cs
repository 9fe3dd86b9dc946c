using System;
using System.IO;
using TordeRio.Dix.InstallerApplication.Registry;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication.Special
{
    /// <summary>
    /// Standard install and logging folders; customer classes override them.
    /// </summary>
    internal class SpecialDirectoriesBase
    {
        /// <summary>
        /// The InstallDirectory registry value, else the default folder; ends with a separator.
        /// </summary>
        public virtual string GetInstallDirectory()
        {
            return InstallerRegistry.GetInstallDirectory();
        }

        /// <summary>
        /// ProgramFiles\TordeRio\Dix\ (CommonApplicationData where the system has no ProgramFiles folder).
        /// </summary>
        public virtual string GetDefaultInstallDirectory()
        {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            if (root.Length == 0)
            {
                root = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }
            return DixTools.AppendDirectorySeparator(Path.Combine(root, "TordeRio", "Dix"));
        }

        /// <summary>
        /// The TelveRix folder in the temp folder.
        /// </summary>
        public virtual string GetInstallLoggingDirectory(string componentName)
        {
            return DixTools.AppendDirectorySeparator(Path.Combine(Path.GetTempPath(), "TelveRix"));
        }

        public virtual int InstallerStartedAndLoggingInitialized()
        {
            return 0;
        }

        public virtual void ReportLoggingDirectoryStatus()
        {
        }

        public virtual void CreateApplicationLoggingDirectory()
        {
        }
    }
}

using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Packages;

namespace TordeRio.Dix.Interfaces.Backup
{
    /// <summary>
    /// Backs up and restores the files of one component; the list returned by BackupComponent is
    /// what RestoreComponent takes back.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixComponentBackup
    {
        /// <summary>
        /// This method performs the backup and returns a list which
        /// shows which files are part of the generated backup.
        /// </summary>
        IDixPackageFileList BackupComponent();

        /// <summary>
        /// Restores the delivered file list from the Backup directory stored
        /// under the Developer path.
        /// </summary>
        void RestoreComponent(IDixPackageFileList packageList);
    }
}

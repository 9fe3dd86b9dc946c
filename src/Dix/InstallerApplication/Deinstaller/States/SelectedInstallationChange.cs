/*
 * Three changes a deinstallation selection can make, numbered 0 to 2.
 */
namespace TordeRio.Dix.InstallerApplication.Deinstaller.States
{
    enum SelectedInstallationChange
    {
        DixManagerAutostart,
        DeinstallApplications,
        DeinstallData
    }
}

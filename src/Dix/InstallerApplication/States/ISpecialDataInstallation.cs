/*
 * A single-method contract that takes a status message string.
 */
namespace TordeRio.Dix.InstallerApplication.States
{
    interface ISpecialDataInstallation
    {
        void UpdateStatus(string msg);
    }
}

/*
 * Entry point that runs an installation from a given installation path.
 */
namespace TordeRio.Dix.Interfaces.Installer
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface ITelveRix
    {
        void InstallDix(string pathToInstallation);       
    }
}

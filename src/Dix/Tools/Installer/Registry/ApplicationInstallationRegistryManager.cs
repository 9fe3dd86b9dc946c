/*
 * Reports whether any application that ApplicationsRegistry lists has an installation record
 * saying it is installed, and stops at the first such record.
 */
namespace TordeRio.Dix.Tools.Installer.Registry
{
    /// <summary>
    /// Questions about all installation records together.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ApplicationInstallationRegistryManager
    {
        public static bool IsAnyApplicationInstalled()
        {
            foreach (string applicationName in ApplicationsRegistry.GetApplicationsFromRegistry())
            {
                ApplicationInstallationRegistry registry = new ApplicationInstallationRegistry(applicationName);
                bool installed = registry.IsApplicationInstalled();
                // The record is closed before the check decides, so the record that matched is
                // closed as well as the ones that did not.
                registry.Close();
                if (installed)
                {
                    return true;
                }
            }
            return false;
        }
    }
}

/*
 * Records in a public field whether AutostartInstaller reports the given autostart key as set,
 * refreshed by each CollectData call.
 */
using TordeRio.Dix.InstallerApplication.Installer;

namespace TordeRio.Dix.InstallerApplication.Data
{
    class AdditionalParameters
    {
        public bool AutostartDixManager = false;

        public void CollectData()
        {
            AutostartDixManager = AutostartInstaller.IsAutostartKeySet("SELRIRENDiXManager");
        }
    }
}

using TordeRio.Dix.InstallerApplicationCommon;

namespace TordeRio.Dix.InstallerApplication.Data
{
    /// <summary>
    /// Switches of one installation that a special installer or a forced configuration may change.
    /// </summary>
    class InstallerSpecialParameters
    {
        public bool InstallFonts = true;
        public bool ConvertNetworkDriveSettingsToFixedPath = false;
        public string ForcedNetworkDriveSettingsPath = "";
    }

    /// <summary>
    /// Data of one installation run: the TelveRixInfo read from InstallationSource and what the
    /// steps hand on to the done page. (Only the members the special installers use so far.)
    /// </summary>
    class InstallerData
    {
        public TelveRixInfo InstallerInfo = new TelveRixInfo();
        public string InstallationSource = "";
        public string InstallationDoneMessage = "";
        public InstallerSpecialParameters SpecialParameters = new InstallerSpecialParameters();
    }
}

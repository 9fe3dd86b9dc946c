namespace TordeRio.Dix.InstallerApplication.Data
{
    /// <summary>
    /// Install settings a special installer or a forced configuration presets before the dialog runs.
    /// </summary>
    class SpecialParameters
    {
        public bool ConvertNetworkDriveSettingsToFixedPath = false;
        public string ForcedNetworkDriveSettingsPath = "";
        public bool InstallFonts = true;
    }
}

namespace TordeRio.Dix.InstallerApplication.Data
{
    /// <summary>
    /// One application of the installation source as the install steps handle it (handed to
    /// SpecialInstallerBase.AfterApplicationInstallation; its members come with the install flow).
    /// </summary>
    class ExtendedApplicationInstallationInfo
    {
    }
}

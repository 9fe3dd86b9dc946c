namespace TordeRio.Dix.Interfaces.License
{
    /// <summary>
    /// The components a licence file can license (IDixLicenseManager.GetLicenseComponentInfo,
    /// IDixInstalledLicenseComponentInfo.Component). Their names are not in the sources, so no
    /// member is declared.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public enum DixLicensedComponents
    {
    }
}

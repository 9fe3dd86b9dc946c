/*
 * Typed license data for one installed component: a DixLicensedComponents value, the supported
 * version as a Version, and its display text.
 */
using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.License
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixInstalledLicenseComponentInfo
    {
        DixLicensedComponents Component { get; }
        Version SupportedVersion { get; }
        string  SupportedVersionFriendlyNameText { get; }
    }
}

/*
 * License data for one application component, all as strings: the component, its license component
 * name, and the supported version with a display text.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.License
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IApplicationLicenseInfo
    {
        string Component{ get; }
        string LicenseComponent { get; }
        string SupportedVersion { get;  }
        string SupportedVersionFriendlyNameText { get; }
    }
}

/*
 * Source of the installed license component infos, which are returned together as a list.
 */
using System.Collections.Generic;

namespace TordeRio.Dix.Interfaces.License
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixInstalledLicenseComponentInfos
    {
        List<IDixInstalledLicenseComponentInfo> GetComponentInfos();
    }
}

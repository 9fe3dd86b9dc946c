using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Component;

namespace TordeRio.Dix.Packages
{
    /// <summary>
    /// A package of plain files, installed as they are.
    /// </summary>
    [ComVisible(false)]
    public class DixFilePackage : DixPackage
    {
        public DixFilePackage(IDixComponent component)
            : base(component)
        {
            PackageInfo.PackageType = Interfaces.Packages.PackageType.DixFilePackage;
        }
    }
}

using System.Runtime.InteropServices;

namespace TordeRio.Dix.Packages
{
    /// <summary>
    /// Values of DixPackageInfo.PackageCreator: who made the package.
    /// </summary>
    [ComVisible(false)]
    public static class PackageCreator
    {
        public const string Build = "Build";
        public const string Backup = "Backup";
    }
}

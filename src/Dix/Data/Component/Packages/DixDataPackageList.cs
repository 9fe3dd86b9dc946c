/*
 * Defines the DixData packages: the constructor adds one DixTextFilesPackage for DIX.Component, so
 * build and install both work on that single package.
 */
namespace TordeRio.Dix.Data.Component.Packages
{
    using TordeRio.Dix.Data.Component.Text;
    using TordeRio.Dix.Packages;
    using DIX = TordeRio.Dix.Data.DIX;

    /// <summary>
    /// Package list for DixData.
    /// </summary>
    internal class DixDataPackageList : DixPackageList
    {
        internal DixDataPackageList()
        {
            this.Add(new DixTextFilesPackage(DIX.Component));
        }
    }
}

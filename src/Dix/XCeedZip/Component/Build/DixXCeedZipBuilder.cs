/*
 * Builds the DixXCeedZip component by letting a new DixXCeedZipPackageList create its packages in
 * the build context, then writes a trace line and returns the package list.
 */
using System.Diagnostics;
using TordeRio.Dix.Builder;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Packages;
using TordeRio.Dix.XCeedZip.Component.Packages;

namespace TordeRio.Dix.XCeedZip.Component.Build
{
    /// <summary>
    /// Builder for DixXCeedZip.
    /// </summary>
    internal class DixXCeedZipBuilder : DixComponentBuilder
    {
        protected override IDixPackageFileList BuildComponent(IDixBuildContext context)
        {
            IDixPackageFileList packages = new DixXCeedZipPackageList().BuildPackages(context);

            // This line is reached only when BuildPackages returns without throwing.
            Trace.WriteLine("DixXCeedZip build finished", "DixXCeedZipBuilder");
            return packages;
        }
    }
}

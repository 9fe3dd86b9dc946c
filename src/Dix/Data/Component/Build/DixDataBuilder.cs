/*
 * Builds the DixData component. The BuildComponent override of DixComponentBuilder creates a fresh
 * DixDataPackageList and has it build its packages from the build context. It then traces
 * completion and returns the resulting package file list.
 */
namespace TordeRio.Dix.Data.Component.Build
{
    using System.Diagnostics;
    using TordeRio.Dix.Builder;
    using TordeRio.Dix.Data.Component.Packages;
    using TordeRio.Dix.Interfaces.Builder;
    using TordeRio.Dix.Interfaces.Packages;

    /// <summary>
    /// Builder for DixData.
    /// </summary>
    internal class DixDataBuilder : DixComponentBuilder
    {
        protected override IDixPackageFileList BuildComponent(IDixBuildContext context)
        {
            // Build Packages.
            IDixPackageFileList packages = new DixDataPackageList().BuildPackages(context);

            Trace.WriteLine("DixData build finished", "DixDataBuilder");
            return packages;
        }
    }
}

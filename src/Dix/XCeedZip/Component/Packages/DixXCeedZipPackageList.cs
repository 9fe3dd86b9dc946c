/*
 * Lists the packages the component installs. Here that is a single file package that covers the
 * Sfx directory.
 */
using System;
using TordeRio.Dix.Packages;
using TordeRio.Dix.Interfaces.Installer;

namespace TordeRio.Dix.XCeedZip.Component.Packages
{
    internal class DixXCeedZipPackageList : DixPackageList
    {
        internal DixXCeedZipPackageList()
        {
            Add(new SfxFilesPackage());
        }
    }

    internal class SfxFilesPackage : DixFilePackage
    {
        internal SfxFilesPackage() :
            base (DIX.Component)
        {
            SetPackageName("SfxFiles");
            SetPackageId(new Guid("57879738-7326-4b32-9B7F-EB433665820B"));
            // Builds the same path as DixXCeedZipComponentDirectories.Sfx by joining the text
            // directly.
            AddDirectory(DIX.Component.Directories.Component + @"Sfx\");
        }
    }
}

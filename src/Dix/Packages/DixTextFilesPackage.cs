/*
 * Packs every file of the component's TextFiles directory as a package with a fixed name and id.
 */
using System;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Component;

namespace TordeRio.Dix.Packages
{
    /// <summary>
    /// The text files of a component (its TextFiles directory).
    /// </summary>
    [ComVisible(false)]
    public class DixTextFilesPackage : DixFilePackage
    {
        public DixTextFilesPackage(IDixComponent component)
            : base(component)
        {
            SetPackageName("TextFiles");
            // DixPackageList.InstallPackages matches files by package id and component id, so this
            // id must stay fixed.
            SetPackageId(new Guid("e259ea90-4b2b-431d-a2d5-c001a7a0c0cb"));
            AddDirectory(component.Directories.TextFiles);
            // Replaces the type set by DixFilePackage's constructor, which runs first.
            PackageInfo.PackageType = Interfaces.Packages.PackageType.DixTextFilesPackage;
        }
    }
}

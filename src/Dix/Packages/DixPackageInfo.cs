/*
 * Describes a package as a plain set of properties. The public static serializer is the one
 * DixPackage uses to write PackageInfo.xml into a package. SetPackageInfo copies every property
 * from any IDixPackageInfo. DixPackageFile uses it to take over a package's description, and
 * DixPackageList uses it so that an installing package carries the file's description.
 */
using System;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Packages;
using TordeRio.Dix.Serializer;

namespace TordeRio.Dix.Packages
{
    /// <summary>
    /// Description of a package, stored as PackageInfo.xml inside the package.
    /// </summary>
    [ComVisible(false)]
    public class DixPackageInfo : IDixPackageInfo
    {
        /// <summary>
        /// Static and public, so DixPackage writes PackageInfo.xml through it.
        /// </summary>
        public static DixSerializer<DixPackageInfo> Serializer = new DixSerializer<DixPackageInfo>();

        public Guid PackageId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Used in the zip file name with dots replaced by underscores, so "2.1.300" becomes
        /// "2_1_300".
        /// </summary>
        public string Version { get; set; }
        public DateTime CreationDateTime { get; set; }
        /// <summary>
        /// Holds one of the PackageCreator constants; DixPackage.BuildPackage sets Build.
        /// </summary>
        public string PackageCreator { get; set; }
        public Guid ComponentId { get; set; }
        public string ComponentName { get; set; }
        public string MinComponentCodeVersion { get; set; }
        public string HashValue { get; set; }
        public string BuildVersion { get; set; }
        public string PackageType { get; set; }
        public string ContentInfo { get; set; }
        /// <summary>
        /// DixPackage's constructor starts this at the text of DixPackageInstallMode.Install.
        /// </summary>
        public string InstallMode { get; set; }
        public string InstallConditions { get; set; }
        public string ComponentVersion { get; set; }

        /// <summary>
        /// Takes over every field of the given description.
        /// </summary>
        internal void SetPackageInfo(IDixPackageInfo info)
        {
            // Copies property by property; a property added to this class needs a line here too,
            // or copies silently lose it.
            PackageId = info.PackageId;
            Name = info.Name;
            Description = info.Description;
            Version = info.Version;
            CreationDateTime = info.CreationDateTime;
            PackageCreator = info.PackageCreator;
            ComponentId = info.ComponentId;
            ComponentName = info.ComponentName;
            MinComponentCodeVersion = info.MinComponentCodeVersion;
            HashValue = info.HashValue;
            BuildVersion = info.BuildVersion;
            PackageType = info.PackageType;
            ContentInfo = info.ContentInfo;
            InstallMode = info.InstallMode;
            InstallConditions = info.InstallConditions;
            ComponentVersion = info.ComponentVersion;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using TordeRio.Dix.Interfaces.Settings;

namespace TordeRio.Dix.Interfaces.Packages
{
    /// <summary>
    /// Additional content type defintions.
    /// The differentation of package types is based on file extension.
    /// </summary>
    [ComVisible(false)]
    public static class ContentsType
    {
        /// <summary>
        /// BuildContent.
        /// </summary>
        public static String BuildContent
        {
            // Fixed names matched as plain text; renaming one breaks stored or exchanged data.
            get { return "BuildContent"; }
        }

        /// <summary>
        /// BackupContent.
        /// </summary>
        public static String BackupContent
        {
            get { return "BackupContent"; }
        }

        /// <summary>
        /// UpdateContent.
        /// </summary>
        public static String UpdateContent
        {
            get { return "UpdateContent"; }
        }

        /// <summary>
        /// None.
        /// </summary>
        public static String None
        {
            // None is the literal "None", unlike DocumentTypes.None and UnitName.None, which are
            // empty strings.
            get { return "None"; }
        }
    }

    //=================================================================================

    /// <summary>
    /// These are the package type definitions.
    /// The differentation of package types is based on file extension.
    /// </summary>
    [ComVisible(false)]
    public static class PackageType
    {
        /// <summary>
        /// Archive package..
        /// </summary>
        public static String ArchivePackage
        {
            // The values are fixed type names compared as text, so changing a string breaks
            // existing packages.
            get { return "ArchivePackage"; }
        }

        /// <summary>
        /// VehicleDataPackage.
        /// </summary>
        public static String VehicleDataPackage
        {
            get { return "VehicleDataPackage"; }
        }

        /// <summary>
        /// DixConfigurationPackage.
        /// </summary>
        public static String DixConfigurationPackage
        {
            get { return "DixConfigurationPackage"; }
        }

        /// <summary>
        /// DixDeviceDriverPackage.
        /// </summary>
        public static String DixDeviceDriverPackage
        {
            get { return "DixDeviceDriverPackage"; }
        }

        /// <summary>
        /// DixFilePackage.
        /// </summary>
        public static String DixFilePackage
        {
            get { return "DixFilePackage"; }
        }

        /// <summary>
        /// DixResourceFilesPackage.
        /// </summary>
        public static String DixResourceFilesPackage
        {
            get { return "DixResourceFilesPackage"; }
        }

        /// <summary>
        /// DixBackupPackage.
        /// </summary>
        public static String DixBackupPackage
        {
            get { return "DixBackupPackage"; }
        }

        /// <summary>
        /// DixTextFilesPackage.
        /// </summary>
        public static String DixTextFilesPackage
        {
            get { return "DixTextFilesPackage"; }
        }

        /// <summary>
        /// DixFirmwarePackage.
        /// </summary>
        public static String DixFirmwarePackage
        {
            // The property is DixFirmwarePackage, but the value has no "Dix" prefix, unlike most
            // other entries; match on the string, not the property name.
            get { return "FirmwarePackage"; }
        }

        /// <summary>
        /// ObdFirmwarePackage
        /// </summary>
        public static String ObdFirmwarePackage
        {
            // This is a separate type from FirmwarePackage and must keep a value different from
            // it.
            get { return "ObdFirmwarePackage"; }
        }

        /// <summary>
        /// CodeModulesPackage
        /// </summary>
        public static String CodeModulesPackage
        {
            get { return "CodeModulesPackage"; }
        }

        /// <summary>
        /// DixThirdPartyPackage.
        /// </summary>
        public static String DixThirdPartyPackage
        {
            get { return "DixThirdPartyPackage"; }
        }

        /// <summary>
        /// DixLicenseFilesPAckage.
        /// </summary>
        public static String DixLicenseFilesPackage
        {
            get { return "DixLicenseFilesPackage"; }
        }

        /// <summary>
        /// None.
        /// </summary>
        public static String None
        {
            // The literal "None", not an empty string.
            get { return "None"; }
        }
    }
}

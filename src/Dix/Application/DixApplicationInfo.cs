/*
 * Describes one application for packaging and installation: its directories, executable names,
 * identity, required platform versions, and lists of COM components, device drivers, firmware,
 * licenses, special folders, core extensions and free-form properties. Every value sits in a plain
 * field or property with no checks. Objects are filled through setters or XML deserialization and
 * then read back. The small classes above are the item types of those lists; their XmlAttribute
 * properties become attributes on each list item and the others become child elements.
 * IDixApplicationInfo is implemented explicitly as a read-only view over seven public members. The
 * static ApplicationInfoFileName and Serializer are available to code that stores instances.
 */
namespace TordeRio.Dix.Application
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using TordeRio.Dix.Data.Component.Text;
    using TordeRio.TelveRix;
    using TordeRio.Dix.Interfaces.Application;
    using TordeRio.Dix.Interfaces.License;
    using TordeRio.Dix.Serializer;
    using TordeRio.Dix.Tools;

#region SpecialFoldersInfo
    /// <summary>
    /// Class for special most frequently used Folders.
    /// </summary>
    [ComVisible(false)]
    public class SpecialFoldersInfo
    {
        /// <summary>
        /// Written as a child element of each SpecialFolder item, next to the SpecialFolder
        /// attribute below.
        /// </summary>
        public string CodeModule { get; set; }
        /// <summary>
        /// Serialized as an XML attribute, so each item written under the SpecialFolder element
        /// name carries its folder as an attribute also called SpecialFolder, while CodeModule
        /// stays a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute] public string SpecialFolder { get; set; }
    }
#endregion
#region ApplicationDeviceDriverInfo
    /// <summary>
    /// Device driver definitions for the application.
    /// </summary>
    [ComVisible(false)]
    public class ApplicationDeviceDriverInfo
    {
        /// <summary>
        /// Child element of each DeviceDriver item; PackageId and DriverVersion are attributes on
        /// that same element.
        /// </summary>
        public string DriverName { get; set; }

        [System.Xml.Serialization.XmlAttribute] public string PackageId { get; set; }

        [System.Xml.Serialization.XmlAttribute] public string DriverVersion { get; set; }
    }
#endregion
#region DeviceFirmwareApplicationInfo
    /// <summary>
    /// Firmware definitions for the application.
    /// </summary>
    [ComVisible(false)]
    public class DeviceFirmwareApplicationInfo
    {
        /// <summary>
        /// Child element of each DeviceFirmware item; PackageId, FirmwareVersion and Forced are
        /// attributes on it.
        /// </summary>
        public string FirmwareName { get; set; }

        [System.Xml.Serialization.XmlAttribute] public string PackageId { get; set; }

        [System.Xml.Serialization.XmlAttribute] public string FirmwareVersion { get; set; }

        /// <summary>
        /// Bool attribute, written by XmlSerializer as true or false; when the attribute is absent
        /// it keeps the default false.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute] public bool Forced { get; set; }
    }
#endregion
#region ApplicationProperty
    /// <summary>
    /// Property which is specific for an application.
    /// </summary>
    [ComVisible(false)]
    public class ApplicationProperty
    {
        /// <summary>
        /// Name and Value are both child elements of each ApplicationProperty item; nothing
        /// enforces unique names, so a list may hold the same Name twice.
        /// </summary>
        public string Name { get; set; }

        public string Value { get; set; }
    }
#endregion
#region DixApplicationInfo
    /// <summary>
    /// Class for install context.
    /// </summary>
    [GenerateXmlSerializer]
    [ComVisible(false)]
    public class DixApplicationInfo : IDixApplicationInfo
    {
#region private fields

        /// <summary>
        /// Starts as an empty string, so ApplicationBuildDateTime returns "" rather than null when
        /// never set, unlike the other string fields in this group.
        /// </summary>
        private string applicationBuildDateTime = "";

        private string applicationRootDirectory;
        private string applicationLoggingDirectory;
        private string applicationCodeDirectory;
        private string applicationDisplayName;
        private string applicationExeFileName;
        private string applicationBackupExeFileName;
        private string applicationInstallerExeFileName;
        private string applicationDeinstallerExeFileName;
        private Guid applicationGuid;
        private DixCountry releaseCountry;
        private string applicationName;
        private string applicationVersion;
        private string startArguments;

        #endregion private fields

#region public properties

        private string requiredTelveRixVersion = "2.0.0.0";
        private string requiredCoreVersion = "2.0.0.0";
        /// <summary>
        /// Starts true, so the flag stays on unless it is set false explicitly or by the XML.
        /// </summary>
        private bool applicationDirectoryContainsVersionNumber = true;

        // Should the application be automatically started by the installer.
        public bool AutostartApplicationAllowed = true;
        /// <summary>
        /// neededWCFBinding, servicePackLevel and servicePackVersion start empty, so their getters
        /// return "" instead of null until something else is assigned.
        /// </summary>
        private string neededWCFBinding = "";

        private string servicePackLevel = "";

        private string servicePackVersion = "";

        /// <summary>
        /// Every list starts empty rather than null, so a new instance can be enumerated or added
        /// to at once; the setters below replace the whole list instance, and nothing stops them
        /// from assigning null.
        /// </summary>
        private List<string> cOMComponents = new List<string>();
        private List<ApplicationDeviceDriverInfo> deviceDrivers = new List<ApplicationDeviceDriverInfo>();
        private List<CoreExtensionInfo> coreExtensions = new List<CoreExtensionInfo>();

        // Licenses which are necessary to run the application.
        private List<ApplicationLicenseInfo> licenses = new List<ApplicationLicenseInfo>();
        // Folders which should be created on the target.
        private List<SpecialFoldersInfo> specialFolders = new List<SpecialFoldersInfo>();

        // Firmware which should be included in the application release
        private List<DeviceFirmwareApplicationInfo> deviceFirmware = new List<DeviceFirmwareApplicationInfo>();

        // Generic application properties
        private List<ApplicationProperty> applicationProperties = new List<ApplicationProperty>();

        #endregion public properties

        public string ApplicationRootDirectory
        {
            get { return this.applicationRootDirectory; }
            set { this.applicationRootDirectory = value; }
        }

        public string ApplicationLoggingDirectory
        {
            get { return this.applicationLoggingDirectory; }
            set { this.applicationLoggingDirectory = value; }
        }

        public string ApplicationCodeDirectory
        {
            get { return this.applicationCodeDirectory; }
            set { this.applicationCodeDirectory = value; }
        }

        public string ApplicationDisplayName // Name of the on demand mode
        {
            get { return this.applicationDisplayName; }
            set { this.applicationDisplayName = value; }
        }

        /// <summary>
        /// Held as plain text; nothing here parses or validates it as a date.
        /// </summary>
        public string ApplicationBuildDateTime // Build date/time of the on demand mode
        {
            get { return this.applicationBuildDateTime; }
            set { this.applicationBuildDateTime = value; }
        }

        public string ApplicationExeFileName // Exe file name of the application
        {
            get { return this.applicationExeFileName; }
            set { this.applicationExeFileName = value; }
        }

        public string ApplicationBackupExeFileName // Exe file name of the application backup
        {
            get { return this.applicationBackupExeFileName; }
            set { this.applicationBackupExeFileName = value; }
        }

        public string ApplicationInstallerExeFileName // Exe file name of the application installer
        {
            get { return this.applicationInstallerExeFileName; }
            set { this.applicationInstallerExeFileName = value; }
        }

        public string ApplicationDeinstallerExeFileName // Exe file name of the application deinstaller
        {
            get { return this.applicationDeinstallerExeFileName; }
            set { this.applicationDeinstallerExeFileName = value; }
        }

        /// <summary>
        /// Required version of the TelveRix for Dix Applications.
        /// </summary>
        public string RequiredTelveRixVersion
        {
            get { return requiredTelveRixVersion; }
            set { requiredTelveRixVersion = value; }
        }

        /// <summary>
        /// Required version of the Core for Dix Applications.
        /// </summary>
        public string RequiredCoreVersion
        {
            get { return requiredCoreVersion; }
            set { requiredCoreVersion = value; }
        }

        /// <summary>
        /// Flag wheater the application directory contains the version number of the application.
        /// </summary>
        public bool ApplicationDirectoryContainsVersionNumber
        {
            get { return applicationDirectoryContainsVersionNumber; }
            set { applicationDirectoryContainsVersionNumber = value; }
        }

        /// <summary>
        /// WCF binding needed by the application.
        /// </summary>
        public string NeededWCFBinding
        {
            get { return neededWCFBinding; }
            set { neededWCFBinding = value; }
        }

        /// <summary>
        /// Full path name of the application executable.
        /// </summary>
        public string ApplicationExeFullPathName
        {
            // Plain concatenation with no separator: code directory C:\Apps\Tool\ and file
            // Tool.exe give C:\Apps\Tool\Tool.exe, but C:\Apps\Tool gives C:\Apps\ToolTool.exe. A
            // null part counts as empty. It has no setter, so XmlSerializer does not write it.
            get { return this.ApplicationCodeDirectory + this.ApplicationExeFileName; }
        }

        /// <summary>
        /// Guid of the on demand mode.
        /// </summary>
        public Guid ApplicationGuid
        {
            get { return this.applicationGuid; }
            set { this.applicationGuid = value; }
        }

        /// <summary>
        /// The Country, for which a specific version is released.
        /// </summary>
        public DixCountry ReleaseCountry
        {
            get { return this.releaseCountry; }
            set { this.releaseCountry = value; }
        }

        /// <summary>
        /// Name of the  Application.
        /// </summary>
        public string ApplicationName
        {
            get { return this.applicationName; }
            set { this.applicationName = value; }
        }

        /// <summary>
        /// Kept apart from ApplicationName; the IDixApplicationInfo view exposes only
        /// ApplicationName.
        /// </summary>
        public string OriginalApplicationName { get; set; }

        /// <summary>
        /// Name of the Application Sfx installer.
        /// </summary>
        public string ApplicationSfxInstallerName { get; set; }

        /// <summary>
        /// Version of the Application.
        /// </summary>
        public string ApplicationVersion
        {
            get { return this.applicationVersion; }
            set { this.applicationVersion = value; }
        }

        /// <summary>
        /// Start Arguments of the Application.
        /// </summary>
        public string StartArguments
        {
            get { return this.startArguments; }
            set { this.startArguments = value; }
        }

        /// <summary>
        /// Free text like ServicePackVersion below; both default to empty strings.
        /// </summary>
        public string ServicePackLevel
        {
            get { return this.servicePackLevel; }
            set { this.servicePackLevel = value; }
        }

        public string ServicePackVersion
        {
            get { return this.servicePackVersion; }
            set { this.servicePackVersion = value; }
        }

        /// <summary>
        /// Each string is written as a Component element inside a COMComponents wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(ElementName = "Component")]
        public List<string> COMComponents
        {
            get { return this.cOMComponents; }
            set { this.cOMComponents = value; }
        }

        /// <summary>
        /// Each list below follows the same pattern: the wrapper element takes the property name
        /// and each item takes the XmlArrayItem name, here DeviceDriver.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(ElementName = "DeviceDriver")]
        public List<ApplicationDeviceDriverInfo> DeviceDrivers
        {
            get { return deviceDrivers; }
            set { deviceDrivers = value; }
        }

        [System.Xml.Serialization.XmlArrayItem(ElementName = "CoreExtension")]
        public List<CoreExtensionInfo> CoreExtensions
        {
            get { return coreExtensions; }
            set { coreExtensions = value; }
        }

        /// <summary>
        /// Items are written as License elements inside a Licenses wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(ElementName = "License")]
        public List<ApplicationLicenseInfo> Licenses
        {
            get { return licenses; }
            set { licenses = value; }
        }

        [System.Xml.Serialization.XmlArrayItem(ElementName = "SpecialFolder")]
        public List<SpecialFoldersInfo> SpecialFolders
        {
            get { return specialFolders; }
            set { specialFolders = value; }
        }

        [System.Xml.Serialization.XmlArrayItem(ElementName = "DeviceFirmware")]
        public List<DeviceFirmwareApplicationInfo> DeviceFirmware
        {
            get { return deviceFirmware; }
            set { deviceFirmware = value; }
        }

        [System.Xml.Serialization.XmlArrayItem(ElementName = "ApplicationProperty")]
        public List<ApplicationProperty> ApplicationProperties
        {
            get { return applicationProperties; }
            set { applicationProperties = value; }
        }

#region IDixApplicationInfo Members

        /// <summary>
        /// Explicit implementations can be reached only through an IDixApplicationInfo reference
        /// and have no setters. Each forwards to the matching public member, so changing that
        /// member changes what the interface returns.
        /// </summary>
        string IDixApplicationInfo.ApplicationDisplayName
        {
            get { return this.ApplicationDisplayName; }
        }

        string IDixApplicationInfo.ApplicationExeFileName
        {
            get { return this.ApplicationExeFileName; }
        }

        Guid IDixApplicationInfo.ApplicationGuid
        {
            get { return this.ApplicationGuid; }
        }

        string IDixApplicationInfo.ApplicationName
        {
            get { return this.ApplicationName; }
        }

        string IDixApplicationInfo.ApplicationVersion
        {
            get { return this.ApplicationVersion; }
        }

        string IDixApplicationInfo.StartArguments
        {
            get { return this.StartArguments; }
        }

        /// <summary>
        /// Forwards to the public field AutostartApplicationAllowed, which starts as true.
        /// </summary>
        bool IDixApplicationInfo.AutostartApplicationAllowed
        {
            get { return this.AutostartApplicationAllowed; }
        }

        #endregion IDixApplicationInfo Members

        /// <summary>
        /// Static readonly, so it is shared by all instances and is not part of the serialized
        /// object.
        /// </summary>
        public static readonly string ApplicationInfoFileName = "DixApplicationInfo.xml";

        // Serializer for Application information.
        public static DixSerializer<DixApplicationInfo> Serializer = new DixSerializer<DixApplicationInfo>();
    }
#endregion
}

namespace TordeRio.Dix.Application
{
    using System.Runtime.InteropServices;
    using TordeRio.Dix.Interfaces.Application;
    using TordeRio.Dix.Interfaces.License;

    /// <summary>
    /// License information.
    /// </summary>
    [ComVisible(false)]
    public class ApplicationLicenseInfo : IApplicationLicenseInfo
    {
        /// <summary>
        /// Component which requires this license.
        /// </summary>
        public string Component { get; set; }

        /// <summary>
        /// License Component.
        /// </summary>
        public string LicenseComponent { get; set; }

        /// <summary>
        /// Supported version.
        /// </summary>
        public string SupportedVersion { get; set; }

        /// <summary>
        /// Supported version friendly name text.
        /// </summary>
        public string SupportedVersionFriendlyNameText { get; set; }
    }
}

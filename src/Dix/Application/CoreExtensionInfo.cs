namespace TordeRio.Dix.Application
{
    using System.Runtime.InteropServices;
    using TordeRio.Dix.Interfaces.License;
    using TordeRio.Dix.Interfaces.Application;

    /// <summary>
    /// Core Extension information.
    /// </summary>
    [ComVisible(false)]
    public class CoreExtensionInfo
    {
        /// <summary>
        /// Component variant for environment variables
        /// </summary>
        public string CoreExtensionComponent { get; set; }
    }
}

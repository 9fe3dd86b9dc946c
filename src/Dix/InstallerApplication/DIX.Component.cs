using TordeRio.Dix.InstallerApplication.Component;

namespace TordeRio.Dix.InstallerApplication
{
    internal partial class DIX
    {
        /// <summary>
        /// The TelveRixApplication component.
        /// </summary>
        public static TelveRixApplicationComponent Component
        {
            get { return TelveRixApplicationComponent.Singleton; }
        }
    }
}

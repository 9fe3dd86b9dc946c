using TordeRio.Dix.InstallerApplication.Component;
using TordeRio.Dix.InstallerApplication.Component.Text;

namespace TordeRio.Dix.InstallerApplication
{
    /// <summary>
    /// Shortcuts of the TelveRix application component.
    /// </summary>
    class DIX
    {
        /// <summary>
        /// shortcut to the texts of the TelveRix application
        /// </summary>
        internal static DixTextTelveRixApplicationRoot Text
        {
            get
            {
                return DixTextTelveRixApplicationRoot.StaticInstance;
            }
        }

        /// <summary>
        /// shortcut to the TelveRix application component
        /// </summary>
        internal static TelveRixApplicationComponent Component
        {
            get
            {
                return TelveRixApplicationComponent.Singleton;
            }
        }
    } // class
} // NameSpace

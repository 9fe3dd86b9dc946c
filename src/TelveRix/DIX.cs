/*
 * Static access points to the framework's shared services. Each property reads
 * DixGlobalObject<T>.Instance for its interface type on every access, so the class keeps no state
 * and caches no reference. Callers get whatever instance the global object holds at that moment,
 * including any change made after an earlier read.
 */
namespace TordeRio.TelveRix
{
    using TordeRio.Dix.Interfaces.Application;
    using TordeRio.Dix.Interfaces.Component;
    using TordeRio.Dix.Interfaces.Configuration;
    using TordeRio.Dix.Interfaces.Installer;
    using TordeRio.Dix.Interfaces.State;
    using TordeRio.Dix.Microkernel;

#region DIX
    /// <summary>
    /// Dix Stub of Installer dispatched events.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Necessary for stub code.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "Necessary for stub code.")]
    internal class DIX
    {
        /// <summary>
        /// Gets the ComponentManager.
        /// </summary>
        public static IDixComponentManager ComponentManager
        {
            get
            {
                // Read on every call; keep the result in a local if several steps must work on the
                // same object.
                return DixGlobalObject<IDixComponentManager>.Instance;
            }
        }

        /// <summary>
        /// Gets the Application.
        /// Returns the appropriate object, when accessed.
        /// </summary>
        public static IDixApplication Application
        {
            get
            {
                return DixGlobalObject<IDixApplication>.Instance;
            }
        }

        /// <summary>
        /// Same pattern for the state logic: no caching, so each access reflects the current global
        /// instance.
        /// </summary>
        public static IDixStateLogic StateLogic
        {
            get
            {
                return DixGlobalObject<IDixStateLogic>.Instance;
            }
        }

        public static IDixConfigurationManager ConfigurationManager
        {
            get
            {
                return DixGlobalObject<IDixConfigurationManager>.Instance;
            }
        }

        /// <summary>
        /// Returns the ITelveRixManager instance; the property name differs from the interface
        /// name.
        /// </summary>
        public static ITelveRixManager InstallerManager
        {
            get
            {
                return DixGlobalObject<ITelveRixManager>.Instance;
            }
        }
    }
#endregion
}

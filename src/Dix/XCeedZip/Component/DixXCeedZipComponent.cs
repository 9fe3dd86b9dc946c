/*
 * Registers the DixXCeedZip component with the Dix component framework. The description object
 * supplies its id, name and root, and the directory helper is built from the component name.
 * Callers ask for a builder or an installer through GetSupportedInterface, and each request gets a
 * new instance.
 */
using TordeRio.Dix.Component;
using TordeRio.Dix.Microkernel;
using TordeRio.Dix.XCeedZip.Component.Build;
using TordeRio.Dix.XCeedZip.Component.Install;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.Builder;

namespace TordeRio.Dix.XCeedZip.Component
{
    /// <summary>
    /// Only one instance is reached through Singleton, because the constructor is private.
    /// </summary>
    internal class DixXCeedZipComponent : DixComponent
    {
        internal static DixXCeedZipComponent Singleton
        {
            get
            {
                return Singleton<DixXCeedZipComponent>.Instance;
            }
        }
        private DixXCeedZipComponent()
            : base(new DixXCeedZipComponentDescription())
        {
            directories = new DixXCeedZipComponentDirectories(ComponentName);
        }
        /// <summary>
        /// Gives the base Directories as the typed helper so that extra paths such as Sfx are
        /// reachable. The as cast yields null if the base property holds another type.
        /// </summary>
        public DixXCeedZipComponentDirectories Directories 
        { 
            get 
                            { 
                return base.Directories as DixXCeedZipComponentDirectories; 
                            }
        }

        /// <summary>
        /// Each call creates a new builder or installer. Any other requested interface gets
        /// default(T).
        /// </summary>
        protected override T GetSupportedInterface<T>()
        {
            if (typeof(T) == typeof(IDixComponentBuilder))
                return new DixXCeedZipBuilder() as T;
            if (typeof(T) == typeof(IDixComponentInstaller))
                return new DixXCeedZipInstaller() as T;

            return default(T);
        }
    }
}

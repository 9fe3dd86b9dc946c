/*
 * Static shortcuts the state code uses to reach process-wide objects: the state logic,
 * configuration and component singletons, the text store and application kept by DixGlobalObject,
 * and one shared log.
 */
using TordeRio.Dix.Interfaces.Application;
using TordeRio.Dix.Interfaces.Language;
using TordeRio.Dix.Log;
using TordeRio.Dix.Microkernel;
using TordeRio.Dix.State.Component;
using TordeRio.Dix.State.Component.Configuration;

namespace TordeRio.Dix.State
{
    /// <summary>
    /// Shortcuts of the DixState component.
    /// </summary>
    internal class DIX
    {
        public static DixStateLogic StateLogic
        {
            get { return DixStateLogic.Singleton; }
        }

        public static DixStateConfiguration Config
        {
            get { return DixStateConfiguration.Singleton; }
        }

        public static DixStateComponent Component
        {
            get { return DixStateComponent.Singleton; }
        }

        public static IDixText TextStore
        {
            get { return DixGlobalObject<IDixText>.Instance; }
        }

        /// <summary>
        /// Null while no application is registered with the microkernel.
        /// </summary>
        public static IDixApplication Application
        {
            get
            {
                // The application is fetched only when the object factory lists at least one
                // IDixApplication type reference; with a count of zero the getter returns null and
                // DixGlobalObject is never asked.
                if (DixObjectFactory.GetTypeReferenceList<IDixApplication>().Count == 0)
                {
                    return null;
                }
                return DixGlobalObject<IDixApplication>.Instance;
            }
        }

        private static DixLog log;

        public static DixLog Log
        {
            get
            {
                // Created on the first read and kept in the static field for every later read.
                if (log == null)
                    log = new DixLog();
                return log;
            }
        }
    }
}

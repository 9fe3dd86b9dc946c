/*
 * Gives the rest of the zip component one static place to reach shared objects: the component
 * singleton, the global component manager, application and error manager, and a log object that is
 * created on first use.
 */
namespace TordeRio.Dix.XCeedZip
{
    using TordeRio.Dix.Interfaces.Application;
    using TordeRio.Dix.Interfaces.Errors;
    using TordeRio.Dix.Log;
    using TordeRio.Dix.XCeedZip.Component;

    using TordeRio.Dix.Interfaces.Component;
    using TordeRio.Dix.Microkernel;

    internal class DIX
    {
        public static DixXCeedZipComponent Component
        {
            get { return DixXCeedZipComponent.Singleton; }
        }

        public static IDixComponentManager ComponentManager
        {
            get { return DixGlobalObject<IDixComponentManager>.Instance; }
        }

        public static IDixApplication Application
        {
            get { return DixGlobalObject<IDixApplication>.Instance; }
        }

        public static IDixErrorManager Errors
        {
            get { return DixGlobalObject<IDixErrorManager>.Instance; }
        }

        /// <summary>
        /// Stays null until Log is first read; every later read returns the same instance.
        /// </summary>
        private static DixLog log;

        public static DixLog Log
        {
            get
            {
                // The null check creates the log on the first read and stores it, so later callers
                // share one log.
                if (log == null)
                    log = new DixLog();
                return log;
            }
        }
    }
}

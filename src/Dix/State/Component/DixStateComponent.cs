using TordeRio.Dix.Component;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.State.Component
{
    using TordeRio.Dix.Interfaces.Application;
    using TordeRio.Dix.Microkernel;

    /// <summary>
    /// Accesspoint for every object of DixState.
    /// </summary>
    class DixStateComponent : DixComponent
    {
        //=================================================================================

        /// <summary>
        /// Singleton instance of DixStateComponent.
        /// </summary>
        internal static DixStateComponent Singleton
        {
            // Every access goes through the microkernel's generic singleton, so the private
            // constructor below is reached only by that helper and all callers share one instance.
            get
            {
                return Microkernel.Singleton<DixStateComponent>.Instance;
            }
        }

        /// <summary>
        /// Standard Constructor.
        /// It calls the base class constructor with the component description.
        /// </summary>
        private DixStateComponent() : base(new DixStateComponentDescription()) { }
    }
}

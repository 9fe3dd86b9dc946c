using System.Runtime.InteropServices;
using System.Xml.Linq;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.Interfaces.Component
{
    /// <summary>
    /// Group a component's system information is sorted into.
    /// </summary>
    [ComVisible(false)]
    public enum SystemInfoCategory
    {
        /// <summary>
        /// Application-level information.
        /// </summary>
        Application,
        /// <summary>
        /// Information about a device.
        /// </summary>
        Device,
        /// <summary>
        /// Information that fits no other group.
        /// </summary>
        General,
        /// <summary>
        /// Settings information.
        /// </summary>
        Settings,
        /// <summary>
        /// Vehicle data provider database information.
        /// </summary>
        VehicleDataProviderDB
    }

    /// <summary>
    /// This interface shall be implemented by all components offering a update via setup.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixComponentInfo
    {
        /// <summary>
        /// Group under which this component's information is shown.
        /// </summary>
        SystemInfoCategory GetSystemInfoCategory();

        /// <summary>
        /// Gets all component and software specific information for the visualisation in the software update client
        /// </summary>
        /// <returns>component specific information content encapsulated in a root element named ComponentInfo</returns>
        XElement GetSystemInfo();

        /// <summary>
        /// Creates a state that gathers the component's information when a state machine runs it.
        /// </summary>
        IDixState CreateCollectState();
    }
}

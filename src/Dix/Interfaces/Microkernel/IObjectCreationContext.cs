using TordeRio.Dix.Interfaces.Component;

namespace TordeRio.Dix.Interfaces.Microkernel
{
    /// <summary>
    /// Context passed when an object is created.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IObjectCreationContext
    {
        /// <summary>
        /// Sets / gets the name of the application that calls the component.
        /// </summary>
        string CallingApplicationName { get; set; }
    }
}

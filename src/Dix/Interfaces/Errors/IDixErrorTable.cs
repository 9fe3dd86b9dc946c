using System.Collections.Generic;

namespace TordeRio.Dix.Interfaces.Errors
{
    /// <summary>
    /// The errors a component can report, one description per error code.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixErrorTable
    {
        /// <summary>
        /// Descriptions of all error codes of the component.
        /// </summary>
        List<IDixErrorDescription> GetErrorDescriptions();
    }
}

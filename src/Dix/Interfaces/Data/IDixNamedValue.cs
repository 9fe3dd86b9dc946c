using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Data
{
    /// <summary>
    /// A named value held as text, with unit and the component that supplies it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixNamedValue
    {
        /// <summary>
        /// Name of the value; read-only, because collections look values up by it.
        /// </summary>
        String Name { get; }
        /// <summary>
        /// The value, held as text.
        /// </summary>
        String Value { get; set; }
        /// <summary>
        /// Unit of the value.
        /// </summary>
        String Unit { get; set; }
        String SourceId { get; set; }   // ID of component, that handles data
        String SourceDisplayName { get; set; }   // Name of component, that handles data
    }
}

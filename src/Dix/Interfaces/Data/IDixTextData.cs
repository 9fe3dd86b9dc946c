using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Data
{
    /// <summary>
    /// A text to display with colour, name and source.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixTextData
    {
        /// <summary>
        /// Display colour.
        /// </summary>
        Color Color { get; set; }

        /// <summary>
        /// Id of the text's name.
        /// </summary>
        String NameId { get; set; }

        /// <summary>
        /// The text.
        /// </summary>
        String Text { get; set; }

        /// <summary>
        /// Where the text came from.
        /// </summary>
        DixDataSource Source { get; set; }

        /// <summary>
        /// IsNull set to true equals an invalid value.
        /// </summary>
        Boolean IsNull { get; set; }

        /// <summary>
        /// Whether IsNull may be set for this text.
        /// </summary>
        Boolean IsNullAllowed { get; set; }
    }
}

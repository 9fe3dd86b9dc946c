using TordeRio.Dix.Interfaces.Data;

namespace TordeRio.Dix.Interfaces.MeasureRecorder
{
    /// <summary>
    /// One value handed to the recorder. XmlTag names it in the output file.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IMeasureRecorderData
    {
        /// <summary>
        /// Gets the xml tag for the recorded data.<br/>
        /// Data tag in xml file. If two data have the same tag null have to be returned by the second record data valid for the same tag.
        /// </summary>
        string XmlTag { get; }

        /// <summary>
        /// Gets the numeric value of the recorded measure value.
        /// </summary>
        double Value { get; }

        /// <summary>
        /// Gets the text value of the recorded measure value.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Gets the unit of the recorded data.<br/>
        /// Unit of measured values. Use empty string if you have non-numeric values.
        /// </summary>
        DixUnits Unit { get; }

        /// <summary>
        /// Gets if the recorded data is an error value.<br/>
        /// True to mark the value as an error value.
        /// </summary>
        bool Error { get; }

        /// <summary>
        /// Gets if the recorded data shall be only recorded once.<br/>
        /// True if the data have to be recorded to the very first record.
        /// </summary>
        bool WriteOnlyOnce { get; }
    }
}

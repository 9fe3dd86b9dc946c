using System.Collections.Generic;
using TordeRio.Dix.Interfaces.Errors;

namespace TordeRio.Dix.Interfaces.MeasureRecorder
{
    /// <summary>
    /// Records measurement data between StartRecording and StopRecording. Operations return an
    /// IDixFatalError rather than throwing.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IMeasureRecorder
    {
        /// <summary>
        /// Gets the sampling intervall (in milliseconds) the measure recorder supports.<br/>
        /// Sampling interval in milliseconds. Data passed to the recorder should ensure that interval.
        /// </summary>
        int SamplingIntervalInMilliseconds { get; }

        /// <summary>
        /// Gets or sets if name of the measure procedure.
        /// </summary>
        string MeasureProcedureName { get; set; }

        /// <summary>
        /// Starts the recording process.
        /// </summary>
        /// <returns>Fatal error if any.</returns>
        IDixFatalError StartRecording();

        /// <summary>
        /// Stops the recording process.
        /// </summary>
        /// <returns>Fatal error if any.</returns>
        IDixFatalError StopRecording();

        /// <summary>
        /// Passes one recorder item.
        /// </summary>
        /// <param name="data">Data to record.</param>
        /// <returns>Fatal error if any.</returns>
        IDixFatalError RecordData(List<IMeasureRecorderData> data);

        /// <summary>
        ///  Gets if the recording process is started.
        /// </summary>
        /// <returns>True if recording is running.</returns>
        bool IsRecording();
        
        /// <summary>
        /// Returns a bool flash status of the recorder.
        /// </summary>
        bool GetFlashStatus();
    }
}

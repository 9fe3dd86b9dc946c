using System;

namespace TordeRio.Dix.Interfaces.Log
{
    /// <summary>
    /// Writes formatted lines, exceptions and byte dumps into one log context.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixLog
    {
        /// <summary>
        /// Gets the log context related to this DixLog instance.
        /// </summary>
        string Context { get; }

        /// <summary>
        /// Protocol one string.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        string WriteLine(string format, params object[] args);

        /// <summary>
        /// Protocol one string.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="format"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        string WriteLine(DixLogEventType eventType, string format, params object[] args);

        /// <summary>
        /// Protocol an exception.
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        string WriteException(Exception ex);

        /// <summary>
        /// Dump one string.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="bytes"></param>
        /// <param name="args"></param>
        string Dump(string format, byte[] bytes, params object[] args);

        /// <summary>
        /// Dump one string.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="format"></param>
        /// <param name="bytes"></param>
        /// <param name="args"></param>
        string Dump(DixLogEventType eventType, string format, byte[] bytes, params object[] args);

    }
}

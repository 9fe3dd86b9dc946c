using System;

namespace TordeRio.Dix.Interfaces.Log
{
    /// <summary>
    /// This enumeration defines the type of the event that is written into a log category
    /// </summary> 
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public enum DixLogEventType
    {
        /// <summary>
        /// The first five values are single bits (1, 2, 4, 8, 16), and Start to Transfer are higher
        /// single bits.
        /// </summary>
        Critical = 1,
        Error = 2,
        Warning = 4,
        Information = 8,
        Verbose = 16,
        Start = 256,
        Stop = 512,
        Suspend = 1024,
        Resume = 2048,
        Transfer = 4096,
        /// <summary>
        /// 20 is the bit pattern of Warning (4) plus Verbose (16), so a bitwise test for either of
        /// those also matches Exception.
        /// </summary>
        Exception = 20
    }
}

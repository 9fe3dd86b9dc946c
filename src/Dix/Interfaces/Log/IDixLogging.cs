namespace TordeRio.Dix.Interfaces.Log
{
    /// <summary>
    /// Global logging settings.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixLogging
    {
        /// <summary>
        /// Gets where logging is enabled.
        /// </summary>
        bool IsEnabled{ get; }

        /// <summary>
        /// Maximum number of stored log files (use 0 for infinite).
        /// </summary>
        int MaximumNumberStoredLogfiles { get; }
    }
}

namespace TordeRio.Dix.Interfaces.Installer
{
    /// <summary>
    /// OK is fixed at 0, and the others follow in order: NoChangeNeeded 1, Skipped 2, Failed 3,
    /// Aborted 4, NotStarted 5.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public enum SystemUpdateState
    {
        /// <summary>
        /// The update was successful.
        /// </summary>
        OK = 0,

        /// <summary>
        /// The update resulted in no change.
        /// </summary>
        NoChangeNeeded,

        /// <summary>
        /// The operator skipped the dialog and thus the corresponding system parts are not updated.
        /// </summary>
        Skipped,

        /// <summary>
        /// The update failed.
        /// </summary>
        Failed,

        /// <summary>
        /// The update was aborted by the operator (by clicking ESC).
        /// </summary>
        Aborted,

        /// <summary>
        /// The update was not started.
        /// </summary>
        NotStarted
    }
}

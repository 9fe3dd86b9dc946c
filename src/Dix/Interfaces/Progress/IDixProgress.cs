namespace TordeRio.Dix.Interfaces.Progress
{
    /// <summary>
    /// Progress reporting for long operations. It can be aborted and nested through SubProgress.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixProgress
    {
        /// <summary>
        /// Set progress.
        /// </summary>
        /// <param name="part">Part in integer. e.g. 5</param>
        /// <param name="countOfParts">Total parts in integer. e.g. 100</param>
        /// <param name="message">Progress message.</param>
        void SetProgress(int part, int countOfParts, string message);
        
        /// <summary>
        /// Set progress.
        /// </summary>
        /// <param name="part">Part in integer. e.g. 5</param>
        /// <param name="countOfParts">Total parts in integer. e.g. 100</param>
        void SetProgress(int part, int countOfParts);
        
        /// <summary>
        /// Closes the dialog.
        /// </summary>
        void End();
        
        /// <summary>
        /// Gets whether the process has been aborted.
        /// </summary>
        bool IsAborted { get; }

        /// <summary>
        /// Should trace persistently (not only in development)
        /// </summary>
        bool TraceEnabled { get; set; }

        /// <summary>
        /// Gets an IDixProgress instance with 0 percentage scope.
        /// </summary>
        IDixProgress SubProgress { get; }

        /// <summary>
        /// Abort marked progress display to close and induce the process cancellation.
        /// </summary>
        void Abort();

        /// <summary>
        /// Wait for progress bar to render / better for operation to complete...
        /// </summary>
        void DisplayIsVisible();
    }
}

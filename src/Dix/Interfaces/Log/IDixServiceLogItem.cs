namespace TordeRio.Dix.Interfaces.Log
{
    /// <summary>
    /// One service log entry. All fields are kept as strings, including Datetime.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixServiceLogItem
    {
        /// <summary>
        /// DongleID
        /// </summary>
        string DongleID { get; }
        /// <summary>
        /// Datetime
        /// </summary>
        string Datetime { get; }
        /// <summary>
        /// ServiceFunction
        /// </summary>
        string ServiceFunction { get; }
        /// <summary>
        /// OldValue
        /// </summary>
        string OldValue { get; }
        /// <summary>
        /// NewValue
        /// </summary>
        string NewValue { get; }
    }
}

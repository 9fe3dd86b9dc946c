namespace TordeRio.Dix.Interfaces.TestProcedure
{
    /// <summary>
    /// ResultStatus of a test element
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class TestProcedureResultStatus
    {
        /// <summary>
        /// test not executed
        /// </summary>
        public static string Undefined
        {
            // Each status is a fixed string, not an enum, so callers compare text and the spelling
            // and casing are part of the contract.
            get { return "Undefined"; }
        }

        /// <summary>
        /// test "OK"
        /// </summary>
        public static string OK
        {
            get { return "OK"; }
        }

        /// <summary>
        /// test means "Warning"
        /// (of course must be OK)
        /// </summary>
        public static string Warning
        {
            get { return "Warning"; }
        }

        /// <summary>
        /// test "Bad"
        /// </summary>
        public static string Bad
        {
            get { return "Bad"; }
        }

        /// <summary>
        /// Danger: it is a "Bad" which terminates the STEP 1 DTC and switch to STEP 2 for repair.
        /// </summary>
        public static string Danger
        {
            // Danger is a distinct string from Bad, so code that checks only for "Bad" does not
            // match Danger.
            get { return "Danger"; }
        }

        /// <summary>
        /// Aborted by user
        /// </summary>
        public static string Aborted
        {
            get { return "Aborted"; }
        }

        /// <summary>
        /// Overflow of measurement
        /// </summary>
        public static string Overflow
        {
            get { return "Overflow"; }
        }

        /// <summary>
        /// Test execution timeout
        /// </summary>
        public static string Timeout
        {
            get { return "Timeout"; }
        }

        #region For backwards compatibility only
        /// <summary>
        /// No result produced.
        /// Due to backwards compatibility reasons we have to support the status "NoResultProduced"
        /// which is defined as each local computed values does not produce a specific result.
        /// It is only used to keep in synchronisation with the RB (instead of "Undefined") result code.
        /// </summary>
        public static string NoResultProduced
        {
            // Kept next to Undefined so results keep matching the external result code; removing
            // it breaks consumers that still send or expect this string.
            get { return "NoResultProduced"; }
        }
        #endregion For backwards compatibility only
    }
}

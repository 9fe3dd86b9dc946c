namespace TordeRio.Dix.Interfaces.TestProcedure
{
    /// <summary>
    /// It represents the different test procedure selection modes
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class TestProcedureSelectionModes
    {
        /// <summary>
        /// selection of tester
        /// </summary>
        public static string Manual
        {
            // These strings are compared by value elsewhere, so the returned text must not change.
            get { return "Manual"; }
        }

        /// <summary>
        /// selection by RCService
        /// </summary>
        public static string RCService
        {
            // Returned as a fixed string; it must match exactly whatever source reports this mode.
            get { return "RCService"; }
        }

    }
}

using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Application
{
    /// <summary>
    /// Names of Dix Applications
    /// </summary>
    [ComVisible(false)]
    public class DixApplicationNames
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DixApplicationNames() { }

        /// <summary>
        /// Name of application core application on PPRC
        /// </summary>
        public static readonly string CoreApplication = "CoreApplication";

        /// <summary>
        /// Name of application local application at service tool
        /// </summary>
        public static readonly string LocalApplication = "LocalApplication";

        /// <summary>
        /// Name of application diagnosis exhaust application
        /// </summary>
        public static readonly string DiagnosisExhaustApplication = "DiagnosisExhaustApplication";

        /// <summary>
        /// Name of application diagnosis hybrid application
        /// </summary>
        public static readonly string DiagnosisHybridApplication = "DiagnosisHybridApplication";
    }
}

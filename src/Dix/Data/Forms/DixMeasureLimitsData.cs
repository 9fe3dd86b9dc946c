using System.Runtime.InteropServices;

namespace TordeRio.Dix.Data
{
    /// <summary>
    /// Measure limits shared by the states of a context; the installer pages hold none.
    /// </summary>
    [ComVisible(false)]
    public class DixMeasureLimitsData
    {
    }
}

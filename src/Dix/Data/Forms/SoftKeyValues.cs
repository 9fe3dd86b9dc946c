using System.Runtime.InteropServices;

namespace TordeRio.Dix.Data
{
    /// <summary>
    /// Index of a soft key in DixSoftKeyBarData.
    /// </summary>
    [ComVisible(false)]
    public enum SoftKeyValues
    {
        Next,
        Previous,
        Escape,
        Help
    }
}

using System.Runtime.InteropServices;

namespace TordeRio.Dix.Data
{
    /// <summary>
    /// One soft key of a page: whether it can be pressed and the key it stands for
    /// ("None" hides the help key).
    /// </summary>
    [ComVisible(false)]
    public class DixSoftKeyData
    {
        public bool Enabled = true;
        public string SoftKey;

        public DixSoftKeyData(string softKey)
        {
            SoftKey = softKey;
        }
    }
}

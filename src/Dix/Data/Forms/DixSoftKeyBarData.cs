/*
 * Holds the four soft keys of a page in a fixed array whose order must match SoftKeyValues, so the
 * named properties and the indexer reach the same objects. Clear returns the bar to Empty, enables
 * every key again and resets the help key's label.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Data
{
    /// <summary>
    /// The soft key bar of a page; the keys are indexed by SoftKeyValues.
    /// </summary>
    [ComVisible(false)]
    public class DixSoftKeyBarData
    {
        public SoftKeyBars Bar = SoftKeyBars.Empty;

        private DixSoftKeyData[] softKeys;

        public DixSoftKeyBarData()
        {
            // The fourth slot is the one Help reads (index 3), and its label starts as "None".
            // Reordering this list or the enum would make the properties return the wrong key.
            softKeys = new DixSoftKeyData[] { new DixSoftKeyData("Next"), new DixSoftKeyData("Prev"), new DixSoftKeyData("Esc"), new DixSoftKeyData("None") };
        }

        public DixSoftKeyData Next { get { return softKeys[(int)SoftKeyValues.Next]; } }
        public DixSoftKeyData Prev { get { return softKeys[(int)SoftKeyValues.Previous]; } }
        public DixSoftKeyData Esc { get { return softKeys[(int)SoftKeyValues.Escape]; } }
        public DixSoftKeyData Help { get { return softKeys[(int)SoftKeyValues.Help]; } }

        public int Count { get { return softKeys.Length; } }

        public DixSoftKeyData this[int index] { get { return softKeys[index]; } }

        public void Clear()
        {
            Bar = SoftKeyBars.Empty;
            Next.Enabled = Prev.Enabled = Esc.Enabled = Help.Enabled = true;
            Help.SoftKey = "None";
        }
    }
}

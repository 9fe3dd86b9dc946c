/*
 * Ties one button to a soft key by index and, on each UpdateControls call, copies that key's
 * enabled state to the button.
 */
using System;
using System.Windows.Forms;
using TordeRio.Dix.Data;

namespace TordeRio.Dix.InstallerApplication.Forms
{
    internal class SoftKeyButtonMapper
    {
        // Methods
        public SoftKeyButtonMapper(Button button, int ixSoftKey)
        {
            this.ixSoftKey = ixSoftKey;
            this.button = button;
            return;
        }

        public void UpdateControls(DixSoftKeyBarData softKeys)
        {
            // An index at or past the count leaves the button untouched. For example, index 3 on a
            // bar of 3 keys changes nothing.
            if (this.ixSoftKey >= softKeys.Count)
            {
                return;
            }
            DixSoftKeyData softKey = softKeys[this.ixSoftKey];
            // The Enabled property is assigned only when the two states differ.
            if (this.button.Enabled != softKey.Enabled)
            {
                this.button.Enabled = softKey.Enabled;
            }
            return;
        }


        // Fields
        private int ixSoftKey;
        private Button button;
    }
}

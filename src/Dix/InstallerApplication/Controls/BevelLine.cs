using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TordeRio.Dix.InstallerApplication.Controls
{
    /// <summary>
    /// An etched separator line: a dark and a light line side by side across the control, horizontal
    /// for Angle 90 (the page header and button bar), vertical for Angle 0.
    /// </summary>
    [ComVisible(false)]
    public class BevelLine : Control
    {
        private int angle = 90;

        public BevelLine()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            TabStop = false;
        }

        public int Angle
        {
            get { return angle; }
            set
            {
                angle = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (angle % 180 == 0)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, 0, Height - 1);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, 1, 0, 1, Height - 1);
            }
            else
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width - 1, 0);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, 1, Width - 1, 1);
            }
        }
    }
}

using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TordeRio.Dix.InstallerApplication.Controls
{
    /// <summary>
    /// A sunken separator line: a dark and a light line side by side, across the control for
    /// Angle 90 (horizontal), down the control otherwise.
    /// </summary>
    [ComVisible(false)]
    [ToolboxItem(true)]
    public class BevelLine : Control
    {
        private int angle;

        public BevelLine()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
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
            if (angle == 90)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, 1, Width, 1);
            }
            else
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, 0, Height);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, 1, 0, 1, Height);
            }
        }
    }
}

using System;
using System.Drawing;

namespace TordeRio.Dix.Tools
{
    /// <summary>
    /// Helpers for the Windows desktop.
    /// </summary>
    public static class WindowsTools
    {
        /// <summary>
        /// Font size that looks the same at the screen's DPI as the given size does at 96 DPI.
        /// </summary>
        public static float GetDPIIndependentFontSize(float fontSize)
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                return fontSize * 96f / graphics.DpiY;
            }
        }
    }
}

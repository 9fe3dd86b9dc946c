using System;
using System.Windows.Forms;

namespace TordeRio.Dix.InstallerApplication.Tools
{
    /// <summary>
    /// A window handle as IWin32Window; ToString gives the handle as a decimal number for a child process.
    /// </summary>
    class WindowWrapper : IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }

        public override string ToString()
        {
            return Handle.ToInt64().ToString();
        }
    }
}

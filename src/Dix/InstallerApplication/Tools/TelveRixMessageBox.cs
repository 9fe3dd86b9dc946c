using System.Diagnostics;
using System.Windows.Forms;

namespace TordeRio.Dix.InstallerApplication.Tools
{
    /// <summary>
    /// A message box that is shown only in interactive runs; otherwise the text goes to the log.
    /// </summary>
    static class TelveRixMessageBox
    {
        public static DialogResult Show(string text, string caption)
        {
            Trace.WriteLine(caption + ": " + text, "TelveRix");
            if (!Globals.UserInteractive)
            {
                return DialogResult.None;
            }
            return MessageBox.Show(text, caption);
        }
    }
}

/*
 * Dialog that shows progress: ShowDialog returns a WinForms DialogResult, SetProgress takes a
 * percent and a message, and Progress links it to an IDixProgress.
 */
using System.Windows.Forms;

namespace TordeRio.Dix.Interfaces.Progress
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixProgressDisplay
    {
        DialogResult ShowDialog();
        void SetProgress(int percent, string msg);
        void End();

        IDixProgress Progress { get; set; }
    }
}

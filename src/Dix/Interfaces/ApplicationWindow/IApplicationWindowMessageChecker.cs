/*
 * Receives a Windows Forms message by reference, so a checker can inspect it or change it in
 * place.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.ApplicationWindow
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IApplicationWindowMessageChecker
    {
        void CheckApplicationWindowMessage(ref System.Windows.Forms.Message m);
    }
}

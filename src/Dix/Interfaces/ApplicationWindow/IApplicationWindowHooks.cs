/*
 * Lets code register IApplicationWindowMessageChecker objects with the hook object that
 * IApplicationWindow.WindowHooks returns.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.ApplicationWindow
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IApplicationWindowHooks
    {
        void AddApplicationWindowMessageChecker(IApplicationWindowMessageChecker messageChecker);
    }
}

/*
 * Receives an incoming IPC message together with the sender's logical address.
 */
namespace TordeRio.Dix.Interfaces.IPC
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IIPCClientCallback
    {
        int MessageReceived(LogicalAddress sourceAddress, string message);
    }
}

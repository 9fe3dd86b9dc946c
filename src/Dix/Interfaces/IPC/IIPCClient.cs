/*
 * Client side of messaging between processes, importing the .NET Remoting IPC channel types.
 * SendMessage addresses a LogicalAddress together with a URL and returns an int result, while
 * messages that come in reach the IIPCClientCallback.
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;

namespace TordeRio.Dix.Interfaces.IPC
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IIPCClient
    {
        /// <summary>
        /// Property Callback muss gesetzt werden, bevor der Channel aktiv wird.
        /// </summary>
        IIPCClientCallback Callback { get; set; }

        int SendMessage(LogicalAddress destinationAddress, string message, string url);

        void UpdateState();

        bool StartupCheckIfRunning();
    }
}

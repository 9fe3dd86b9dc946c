/*
 * Describes a command passed between applications: sender, receiver, command name, string
 * parameters, a linked source command, and calls to run it or write it as XML.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Command
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixCommand
    {
        IDixCommand SourceCommand { get; set; }

        string SenderApplication { get; }

        string ReceiverApplication { get; }

        string Command { get; }

        Dictionary<string, string> Parameters { get; }

        /// <summary>
        /// This method performs the command.
        /// </summary>
        void ExecuteCommand();

        /// <summary>
        /// IDixCommandDispatcher.ExecuteCommand also accepts commands as XML strings.
        /// </summary>
        string ToXmlString();

        bool NeedsDongle { get; }

        string TargetComponent { get; }

        bool IsRemoteCommand();
    }
}

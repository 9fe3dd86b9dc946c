using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Command
{
    /// <summary>
    /// Something that can execute dix commands; the dispatcher hands each command to its targets in
    /// turn.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixCommandTarget
    {
        /// <summary>
        /// If the command is found in the commandTarget list, the method
        /// IDixCommand.ExecuteCommand() is called. If ExecuteCommand() returns
        /// and sets state to EXECUTING the state will be further monitored 
        /// until it gets either ERROR or EXECUTED.
        /// 
        /// If the state of a command is ERROR, all further components are
        /// not asked to execute the command.
        /// </summary>
        /// <param name="command">The dix command to execute.</param>
        void ExecuteCommand( IDixCommand command );

        /// <summary>
        /// Gets a list of executable commands.
        /// </summary>
        List<IDixCommand> SupportedCommands { get; }
    }
}

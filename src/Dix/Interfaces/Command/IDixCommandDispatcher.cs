using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Command
{
    /// <summary>
    /// Routes dix commands to the registered command targets and polls for new ones.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixCommandDispatcher
    {
        /// <summary>
        /// Executes a dix command.
        /// </summary>
        /// <param name="command">The command that shall be executed.</param>
        /// <returns>False if command can not be executed, 
        /// true if command has been started succesfully</returns>
        bool ExecuteCommand(IDixCommand command);

        /// <summary>
        /// Parses the XML form of a command and executes it; returns the same result as the
        /// IDixCommand overload.
        /// </summary>
        bool ExecuteCommand(String xmlCommand);

        /// <summary>
        /// Like the XML overload, but also names the sending application.
        /// </summary>
        bool ExecuteCommand(String xmlCommand, string senderAppliationName);

        /// <summary>
        /// Adds a dix command target to the dix command dispatcher. If a
        /// command should be executed, the command will be transferred to all 
        /// added dix command targets. If a dix command target can execute the
        /// command (IDixCommandTarget.ExecuteCommand) it will not return.
        /// The destination application will stop with a closing message.
        /// The other dix applications will leave their commandTarget methods
        /// intact.
        /// </summary>
        /// <param name="commandTarget">This dix command target will be added
        /// to the list of commandTargets</param>
        void AddCommandTarget(IDixCommandTarget commandTarget);

        /// <summary>
        /// Starts polling for dix commands. This is done continuously
        /// in a thread with low priority. If a dix command source transmits a 
        /// valid dix command it will be executed by the command dispatcher.
        /// It is done until the application is shutting down.
        /// 
        /// Polling consists of two tasks:
        /// 1)  Scanning the local file system for dix command source files.
        /// 2)  Polling the core application for remote commands (for example
        ///     from the APC)
        /// </summary>
        void StartCommandPolling();

        /// <summary>
        /// Gets the next pending command for this application from either local command files or core application.
        /// </summary>
        /// <param name="callingApplication">calling application e.g. "DSO"</param>
        /// <param name="xmlCommand">out: command targeted at this application</param>
        void GetCommandToExecute(string callingApplication, out string xmlCommand);
    }
}

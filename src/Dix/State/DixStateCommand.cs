/*
 * Executes state commands by splitting the command word off, remembering it in LastCommand and
 * passing the full string to the state context's event handler; GetStateResult then maps the
 * current command word to a DixStateResult.
 */
namespace TordeRio.Dix.State
{
    using System.Diagnostics;

    public class DixStateCommand : DixStateCommandData
    {
        public string LastCommand;

        private DixStateLogicContext stateContext;

        /// <summary>
        /// Uses LastCommand, which keeps the word after Reset clears Value.
        /// </summary>
        public bool IsEscape()
        {
            return LastCommand == "Esc";
        }

        internal DixStateCommand(DixStateLogicContext stateContext)
        {
            this.stateContext = stateContext;
        }

        public void ExecuteUserInput(string cmd)
        {
            Trace.WriteLine(cmd, "DixCommand-UserInput");
            ExecuteIntern(cmd);
        }

        public void Execute(string cmd)
        {
            Trace.WriteLine(cmd, "DixStateCommand");
            ExecuteIntern(cmd);
        }

        public void Execute(string cmd, string context)
        {
            Trace.WriteLine(string.Format("{0} [{1}]", cmd, context), "DixStateCommand");
            ExecuteIntern(cmd);
        }

        /// <summary>
        /// The full original string, parameters included, is forwarded; the public overloads differ
        /// only in what they trace.
        /// </summary>
        private void ExecuteIntern(string cmd)
        {
            SplitCommand(cmd);
            LastCommand = Value;

            stateContext.Events.ExecuteCommand(cmd);
        }

        /// <summary>
        /// Matching is exact and case-sensitive: "Next 3" gives Next, while "next" or an empty
        /// Value gives None.
        /// </summary>
        public Interfaces.State.DixStateResult GetStateResult()
        {
            switch (this.Value)
            {
                case "Next": return TordeRio.Dix.Interfaces.State.DixStateResult.Next;
                case "Prev": return TordeRio.Dix.Interfaces.State.DixStateResult.Prev;
                case "Esc": return TordeRio.Dix.Interfaces.State.DixStateResult.Esc;
                case "Skip": return TordeRio.Dix.Interfaces.State.DixStateResult.Skip;
            }
            return TordeRio.Dix.Interfaces.State.DixStateResult.None;
        }
    }
}

/*
 * Holds a parsed state command: the command word in Value and any following arguments in Params.
 */
namespace TordeRio.Dix.State
{
    using System.Text.RegularExpressions;

    public class DixStateCommandData
    {
        public string[] Params;
        private string m_Value;
        public char[] SplitChars;
        public Regex RegexSplitter;

        public DixStateCommandData()
        {
            this.m_Value = "";
            this.Params = new string[0];
            this.SplitChars = new char[] { ' ', ',', ';' };
            this.RegexSplitter = new Regex("[ ;]+");
        }

        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        public void Reset()
        {
            if (DIX.Config.LogDixStateUpdateState)
                System.Diagnostics.Trace.WriteLine("CommandData : Reset()");
            this.Value = "";
        }

        public void ResetButtonClick()
        {
            this.Reset();
        }

        /// <summary>
        /// Splits into at most two parts on runs of spaces or semicolons, then splits the rest
        /// again: "Next a;b c" gives Value "Next" and Params a, b, c. A leading separator produces
        /// an empty first part, so Value stays empty; null input only clears Value.
        /// </summary>
        public void SplitCommand(string cmd)
        {
            this.Value = "";

            if (cmd == null)
            {
                return;
            }

            string[] commandArgs = RegexSplitter.Split(cmd, 2);

            if (commandArgs == null)
            {
                return;
            }

            if (commandArgs.Length > 0)
            {
                this.Value = commandArgs[0];
            }
            if (commandArgs.Length > 1)
            {
                this.Params = RegexSplitter.Split(commandArgs[1]);
            }
        }
    }
}

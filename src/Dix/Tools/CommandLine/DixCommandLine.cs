using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Tools.CommandLine
{
    /// <summary>
    /// Command line of a Dix program. Switches start with '-' or '/'; names are compared in lower
    /// case. A value follows as "-name=value" or "-name value"; a boolean switch takes an optional
    /// "=true"/"=false".
    /// </summary>
    [ComVisible(false)]
    public class DixCommandLine
    {
        private readonly List<DixCommandLineOption> options = new List<DixCommandLineOption>();
        private string[] arguments;

        public DixCommandLine()
        {
            arguments = Environment.GetCommandLineArgs().Skip(1).ToArray();
        }

        protected DixCommandLineOption AddOption(string name)
        {
            return Add(new DixCommandLineOption(name, DixCommandLineOptionType.Unspecified, false));
        }

        protected DixCommandLineOption AddBooleanOption(string name, bool defaultValue)
        {
            return Add(new DixCommandLineOption(name, DixCommandLineOptionType.Boolean, defaultValue));
        }

        /// <summary>
        /// Reads the switches from the given arguments instead of the process's own.
        /// </summary>
        public void Parse(string[] args)
        {
            arguments = args;
            foreach (DixCommandLineOption option in options)
            {
                Evaluate(option);
            }
        }

        private DixCommandLineOption Add(DixCommandLineOption option)
        {
            options.Add(option);
            Evaluate(option);
            return option;
        }

        private void Evaluate(DixCommandLineOption option)
        {
            option.OptionAvailable = false;
            option.Parameter = "";
            for (int i = 0; i < arguments.Length; i++)
            {
                string value;
                if (GetOptionName(arguments[i], out value) != option.Name)
                {
                    continue;
                }
                option.OptionAvailable = true;
                if (value == null && i + 1 < arguments.Length && GetOptionName(arguments[i + 1], out _) == null
                    && (option.Type == DixCommandLineOptionType.Unspecified || IsBoolean(arguments[i + 1])))
                {
                    value = arguments[i + 1];
                }
                option.Parameter = value ?? "";
            }
        }

        /// <summary>
        /// The lower-case name of a registered switch in the argument, or null; value gets what
        /// follows '=' (null without).
        /// </summary>
        private string GetOptionName(string argument, out string value)
        {
            value = null;
            if (argument.Length < 2 || (argument[0] != '-' && argument[0] != '/'))
            {
                return null;
            }
            string name = argument.Substring(1);
            int separator = name.IndexOf('=');
            if (separator >= 0)
            {
                value = name.Substring(separator + 1);
                name = name.Substring(0, separator);
            }
            name = name.ToLowerInvariant();
            return options.Any(o => o.Name == name) ? name : null;
        }

        private static bool IsBoolean(string argument)
        {
            return argument.Equals("true", StringComparison.OrdinalIgnoreCase) || argument.Equals("false", StringComparison.OrdinalIgnoreCase);
        }
    }
}

using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Tools.CommandLine
{
    /// <summary>
    /// One registered command line switch and what the command line gave for it.
    /// </summary>
    [ComVisible(false)]
    public class DixCommandLineOption
    {
        public DixCommandLineOption(string name, DixCommandLineOptionType type, bool defaultValue)
        {
            Name = name.ToLowerInvariant();
            Type = type;
            DefaultValue = defaultValue;
        }

        public string Name { get; private set; }

        public DixCommandLineOptionType Type { get; private set; }

        public bool DefaultValue { get; private set; }

        /// <summary>
        /// The switch was given on the command line.
        /// </summary>
        public bool OptionAvailable { get; internal set; }

        /// <summary>
        /// A value was given with the switch.
        /// </summary>
        public bool ParameterAvailable
        {
            get { return Parameter.Length > 0; }
        }

        /// <summary>
        /// The value given with the switch, "" when none.
        /// </summary>
        public string Parameter { get; internal set; } = "";

        /// <summary>
        /// A boolean switch: the default when absent, true when given alone, else its true/false value.
        /// </summary>
        public bool Value
        {
            get
            {
                if (!OptionAvailable)
                {
                    return DefaultValue;
                }
                return !ParameterAvailable || !Parameter.Equals("false", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}

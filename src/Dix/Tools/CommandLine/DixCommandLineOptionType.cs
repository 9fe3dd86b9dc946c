using System.Runtime.InteropServices;

namespace TordeRio.Dix.Tools.CommandLine
{
  /// <summary>
  /// Represents an command line option type
  /// </summary>
  [ComVisible(false)]
  public enum DixCommandLineOptionType
  {
    /// <summary>
    /// Unspecified option type, default handling, every command after this option is a parameter value
    /// </summary>
    Unspecified,

    /// <summary>
    /// Boolean option type, no following value is expected
    /// </summary>
    Boolean
  };
}

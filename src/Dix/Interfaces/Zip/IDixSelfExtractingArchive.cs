using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Zip
{
  /// <summary>
  /// Zip components that can navigate a directory structure and copy
  /// it's content in to a selfextracting archive should implement this interface
  /// </summary>
  [ComVisible(false)]
  public interface IDixSelfExtractingArchive
  {
    /// <summary>
    /// Create the content of the sourceDirectory in a selfextracting archive file.
    /// </summary>
    void CreateArchive(string archive, string directoryToZip, string programToStart, string parameters, bool visible);
  }
}

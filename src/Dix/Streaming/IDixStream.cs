/*
 * Declares versioned loading and saving of an object through a DixStream, identified by an
 * EStreamObjectId.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Streaming
{
  [ComVisible(false)]
  public interface IDixStream
  {
    void Load(DixStream obStream);
    void Save(DixStream obStream);
    int Version { get; }
    EStreamObjectId ID { get; }
  }
}

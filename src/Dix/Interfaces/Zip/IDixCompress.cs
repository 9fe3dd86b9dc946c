/*
 * Declares compress and uncompress over byte arrays; each returns an int and hands the output
 * bytes back through an out array.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Zip
{
  [ComVisible(false)]
  public interface IDixCompress
  {
    int Compress(byte[] source, out byte[] dest);

    int Uncompress(byte[] source, out byte[] dest);
  }
}

/*
 * Hash choice for file catalogs: MD5 alone, which is 0 and the default, or MD5 plus CRC32.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Tools
{
    [ComVisible(false)]
    public enum DixFileCatalogHashMode
    {
      MD5,
      MD5AndCRC32
    }
}

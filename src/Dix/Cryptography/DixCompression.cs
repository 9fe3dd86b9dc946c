using System.IO;
using System.IO.Compression;

namespace TordeRio.Dix.Cryptography
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class DixCompression
    {
        /// <summary>
        /// Writes inStream gzip-compressed to outStream and rewinds outStream, so it can be read
        /// (DixCrypt.CompressAndEncryptFile encrypts it; DecryptAndDecompressFile reads it back with GZipStream).
        /// </summary>
        public static void CompressStream(Stream inStream, Stream outStream)
        {
            using (GZipStream zip = new GZipStream(outStream, CompressionMode.Compress, true))
            {
                inStream.CopyTo(zip);
            }
            outStream.Position = 0;
        }
    }
}

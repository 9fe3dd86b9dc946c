// Stand-in for the third-party zip library's compression API (Xceed.Compression:
// CompressionMethod, CompressionLevel, XceedCompressedStreamEx), as DixCompress calls it,
// handing the real work on to SharpZipLib: the data is kept as the single, password-encrypted
// entry of an in-memory zip.
using System.IO;
using SharpZip = ICSharpCode.SharpZipLib.Zip;

namespace Xceed.Compression
{
    public enum CompressionMethod
    {
        Deflated = 8
    }

    public enum CompressionLevel
    {
        Highest = 9
    }
}

namespace Xceed.Compression.Formats
{
    public static class XceedCompressedStreamEx
    {
        private const string EntryName = "data";

        public static byte[] Compress(byte[] buffer, CompressionMethod method, CompressionLevel level, string password)
        {
            MemoryStream result = new MemoryStream();
            using (SharpZip.ZipOutputStream zip = new SharpZip.ZipOutputStream(result))
            {
                zip.SetLevel((int)level);
                zip.Password = password;
                SharpZip.ZipEntry entry = new SharpZip.ZipEntry(EntryName);
                entry.CompressionMethod = (SharpZip.CompressionMethod)(int)method;
                entry.Size = buffer.Length;
                zip.PutNextEntry(entry);
                zip.Write(buffer, 0, buffer.Length);
            }
            return result.ToArray();
        }

        public static byte[] Decompress(byte[] buffer, string password)
        {
            using (SharpZip.ZipInputStream zip = new SharpZip.ZipInputStream(new MemoryStream(buffer)))
            {
                zip.Password = password;
                if (zip.GetNextEntry() == null)
                    throw new InvalidDataException("The compressed data holds no entry.");

                MemoryStream result = new MemoryStream();
                zip.CopyTo(result);
                return result.ToArray();
            }
        }
    }
}

/*
 * Wraps the Xceed compression library behind IDixCompress so that byte arrays are compressed and
 * decompressed with one fixed method, level and password.
 */
namespace TordeRio.Dix.XCeedZip
{
    using Xceed.Compression;
    using Xceed.Compression.Formats;

    using TordeRio.Dix.Interfaces.Zip;

    internal class DixCompress : IDixCompress
    {
        CompressionMethod method = CompressionMethod.Deflated;
        CompressionLevel level = CompressionLevel.Highest;
        string pw = "<COMPRESSION_PASSWORD>";
      
        public DixCompress()
        {
            // Sets the licence keys in the constructor, so they are in place before Compress or
            // Uncompress runs.
            Xceed.Compression.Licenser.LicenseKey = "<XCEED_LICENSE_KEY>";
            Xceed.Compression.Formats.Licenser.LicenseKey = "<XCEED_LICENSE_KEY>";
        }

        public int Compress(byte[] source, out byte[] dest)
        {
            // Returns 0 after the call; the compressed bytes come back through dest.
            dest = XceedCompressedStreamEx.Compress(source, this.method, this.level, this.pw);
            return 0;
        }

        public int Uncompress(byte[] source, out byte[] dest)
        {
            // Uses the same pw as Compress, so one instance can read back the data it wrote.
            dest = XceedCompressedStreamEx.Decompress(source, pw);
            return 0;
        }
    }
}

/*
 * Copies bytes from one stream to another through an 8 KB buffer, either until the source ends
 * (size -1) or exactly size bytes, and returns the number copied.
 */
using System;
using System.IO;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
    internal class StreamCopy
    {
        internal static long Copy(Stream source, Stream dest, long size)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (dest == null)
                throw new ArgumentNullException("dest");
            // Zero and values below -1 are rejected; -1 means copy to end of stream.
            if (size < -1 || size == 0)
                Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException("size", size, "The size can be -1 for up to end-of-stream copy, or a value greater than 0.");

            byte[] buffer = new Byte[8192];
            long bytesRead = 0;

            while (size == -1 || bytesRead < size)
            {
                int numToRead = buffer.Length;
                // Caps the last read to what remains. Example: a size of 10000 reads 8192 bytes,
                // then 1808.
                if (size != -1 && numToRead > (size - bytesRead))
                    numToRead = (int)(size - bytesRead);

                int chunkRead = source.Read(buffer, 0, numToRead);

                if (chunkRead == 0)
                {
                    if (size == -1)
                    {
                        // Reports the number of bytes actually copied, so an empty source returns
                        // 0.
                        size = bytesRead;
                        break;
                    }
                    else
                    {
                        // Bytes already copied stay in dest when this is thrown.
                        throw new EndOfStreamException("Premature end of stream reached.");
                    }
                }

                dest.Write(buffer, 0, chunkRead);
                bytesRead += chunkRead;
            }

            return size;
        }
    }
}

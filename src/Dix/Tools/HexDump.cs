/*
 * Dump walks the given range in 16-byte steps and builds each line in three columns: offset, hex
 * bytes and characters. The hex column of a short last line is padded so the character column
 * stays aligned.
 */
using System;
using System.Text;

namespace TordeRio.Dix.Tools
{
    /// <summary>
    /// Formats bytes as hex dump lines for the log: offset, 16 bytes in hex, then the printable
    /// characters ('.' for the others), each line ended with "\r\n".
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class HexDump
    {
        private const int BytesPerLine = 16;

        public HexDump()
        {
        }

        public string Dump(byte[] bytes)
        {
            return Dump(bytes, 0, bytes.Length);
        }

        public string Dump(byte[] bytes, int offset, int len)
        {
            StringBuilder sb = new StringBuilder();
            // A length of zero yields an empty string.
            for (int line = 0; line < len; line += BytesPerLine)
            {
                sb.Append(line.ToString("X8"));
                sb.Append("  ");
                for (int i = 0; i < BytesPerLine; i++)
                {
                    if (line + i < len)
                    {
                        sb.Append(bytes[offset + line + i].ToString("X2"));
                        sb.Append(' ');
                    }
                    else
                    {
                        // Three spaces stand in for a missing byte's two digits and its space; a
                        // 20-byte range leaves 12 such blanks on its second line.
                        sb.Append("   ");
                    }
                }
                sb.Append(' ');
                for (int i = 0; i < BytesPerLine && line + i < len; i++)
                {
                    byte b = bytes[offset + line + i];
                    // Only 0x20 through 0x7E print as themselves; control bytes and bytes of 0x7F
                    // or more show as '.'.
                    sb.Append(b >= 0x20 && b < 0x7F ? (char)b : '.');
                }
                sb.Append("\r\n");
            }
            return sb.ToString();
        }
    }
}

// Stand-in for helper types of the third-party zip library (Xceed) that its internal stream
// classes in src/Xceed/Utils and the licence stand-in call: the argument and licence exception
// throwers, the encryption exception, the stream event delegates and the CRC-32 step of the zip
// format's (PKWARE) encryption keys.
using System;

namespace Xceed.Utils.Exceptions
{
    internal static class ThrowException
    {
        public static void ThrowArgumentOutOfRangeException(string paramName, object actualValue, string message)
        {
            throw new ArgumentOutOfRangeException(paramName, actualValue, message);
        }
    }

    internal static class ArgumentOutOfRangeExceptions
    {
        public static void ThrowArgumentOutOfRangeException(string paramName, object actualValue, string message)
        {
            throw new ArgumentOutOfRangeException(paramName, actualValue, message);
        }
    }

    internal static class ExceptionHelper
    {
        public static void ThrowArgumentOutOfRangeException(string paramName, object actualValue, string message)
        {
            throw new ArgumentOutOfRangeException(paramName, actualValue, message);
        }
    }

    internal static class ExceptionThrower
    {
        public static void ThrowArgumentOutOfRangeException(string paramName, object actualValue, string message)
        {
            throw new ArgumentOutOfRangeException(paramName, actualValue, message);
        }

        public static void ThrowLicenseException(Type type, object instance, string message)
        {
            throw new System.ComponentModel.LicenseException(type, instance, message);
        }
    }

    internal class EncryptionException : Exception
    {
        public EncryptionException(string message)
            : base(message)
        {
        }
    }
}

namespace Xceed.Utils
{
    internal static class Crc32
    {
        private static readonly uint[] table = CreateTable();

        private static uint[] CreateTable()
        {
            uint[] result = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                result[n] = c;
            }
            return result;
        }

        /// <summary>
        /// One CRC-32 step (polynomial 0xEDB88320, no inversion) over the low byte of value.
        /// </summary>
        public static uint UniqueCrc32(uint crc, uint value)
        {
            return table[(crc ^ value) & 0xFF] ^ (crc >> 8);
        }
    }
}

namespace Xceed.Utils.Streams
{
    internal delegate void ReadingFromStreamEventHandler(object sender, DataNotifyStreamArgs e);

    internal delegate void WritingToStreamEventHandler(object sender, DataNotifyStreamArgs e);

    internal delegate void ClosingStreamEventHandler(object sender, EventArgs e);
}

// Stand-in for helper types of the third-party zip library (Xceed) that its internal stream
// classes in src/Xceed/Utils call: the argument exception throwers and the stream event delegates.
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
}

namespace Xceed.Utils.Streams
{
    internal delegate void ReadingFromStreamEventHandler(object sender, DataNotifyStreamArgs e);

    internal delegate void WritingToStreamEventHandler(object sender, DataNotifyStreamArgs e);

    internal delegate void ClosingStreamEventHandler(object sender, EventArgs e);
}

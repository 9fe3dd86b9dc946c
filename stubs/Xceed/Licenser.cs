// Stand-in for the third-party zip library's (Xceed Zip for .NET) licence key setters, in front of the
// real work of stubs/Xceed, which it hands on to SharpZipLib. No licensing core is part of the project,
// so no key can be verified: every key is refused with the library's licence exception, and the zip jobs
// run only behind that check. Only a test's own call to LicenseCheck.MarkLicensedForTests lets a key in.
using System;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Licensing
{
    internal static class LicenseCheck
    {
        private static bool markedLicensed;

        // for the tests alone: nothing in src/ or stubs/ calls it
        internal static void MarkLicensedForTests()
        {
            markedLicensed = true;
        }

        internal static void Verify(Type licenser)
        {
            if (!markedLicensed)
                ExceptionThrower.ThrowLicenseException(licenser, null, "The licence key could not be verified.");
        }
    }
}

namespace Xceed.Zip
{
    public static class Licenser
    {
        private static string licenseKey;

        public static string LicenseKey
        {
            set { Xceed.Utils.Licensing.LicenseCheck.Verify(typeof(Licenser)); licenseKey = value; }
        }
    }
}

namespace Xceed.FileSystem
{
    public static class Licenser
    {
        private static string licenseKey;

        public static string LicenseKey
        {
            set { Xceed.Utils.Licensing.LicenseCheck.Verify(typeof(Licenser)); licenseKey = value; }
        }
    }
}

namespace Xceed.Compression
{
    public static class Licenser
    {
        private static string licenseKey;

        public static string LicenseKey
        {
            set { Xceed.Utils.Licensing.LicenseCheck.Verify(typeof(Licenser)); licenseKey = value; }
        }
    }
}

namespace Xceed.Compression.Formats
{
    public static class Licenser
    {
        private static string licenseKey;

        public static string LicenseKey
        {
            set { Xceed.Utils.Licensing.LicenseCheck.Verify(typeof(Licenser)); licenseKey = value; }
        }
    }
}

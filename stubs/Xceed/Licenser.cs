// Stand-in for the third-party zip library's (Xceed Zip for .NET) licence key setters, which the
// real work of stubs/Xceed hands on to SharpZipLib. The key is accepted as set; none is made or checked.
namespace Xceed.Zip
{
    public static class Licenser
    {
        private static string licenseKey;

        public static string LicenseKey
        {
            set { licenseKey = value; }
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
            set { licenseKey = value; }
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
            set { licenseKey = value; }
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
            set { licenseKey = value; }
        }
    }
}

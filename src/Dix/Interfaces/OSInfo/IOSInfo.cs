/*
 * Reports operating system details: a USB device string, and system information written to a file.
 */
namespace TordeRio.Dix.Interfaces.OSInfo
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IOSInfo
    {
        string GetSystemUSBDeviceString();

        string WriteSystemInformationToFile();
    }
}

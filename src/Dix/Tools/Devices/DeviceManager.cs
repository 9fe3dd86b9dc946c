/*
 * Declares the (sender, args) handler shape for USB device change events.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TordeRio.Dix.Tools.Devices
{
  [ComVisible(false)]
  public delegate void UsbDeviceChangedEventHandler(object sender, UsbDeviceChangedEventArgs e);
}

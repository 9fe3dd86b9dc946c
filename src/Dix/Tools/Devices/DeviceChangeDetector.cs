using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TordeRio.Dix.Interfaces.ApplicationWindow;

namespace TordeRio.Dix.Tools.Devices
{
    /// <summary>
    /// VendorId and ProductId are 0 when the device name has no readable VID_ or PID_ part.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class UsbDeviceChangedEventArgs : System.EventArgs
    {
        public uint VendorId;
        public uint ProductId;
        public bool Arrived;
        public UsbDeviceChangedEventArgs( uint vendorId, uint productId, bool arrived)
        {
            VendorId = vendorId;
            ProductId = productId;
            Arrived = arrived;
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class DeviceChangeDetector
    {
        DeviceChangeDetectorIntern detector;

        static DeviceChangeDetector staticInstance = null;

        /// <summary>
        /// The notification is registered for the given window handle. With hooks, the detector
        /// also receives that window's messages through the hook chain.
        /// </summary>
        private DeviceChangeDetector(IApplicationWindowHooks hooks, System.IntPtr handle)
        {
            detector = new DeviceChangeDetectorIntern(this); 
            detector.RegisterDeviceNotification(handle);

            if (hooks != null)
            {
                hooks.AddApplicationWindowMessageChecker(detector);
            }
        }

        //****m* DeviceChangeDetector/Initialize
        // CATEGORY
        //  DeviceChangeDetector
        // FUNCTION
        //   set up backend to catch USB device messages and pass them along to a outside
        //   handler fuer OnUSbDeviceChanged
        // INPUTS
        //   IApplicationWindowHooks hooks  - interface that allows the backend to hook into
        //    the current message queue
        //   System.IntPtr - handle for window that receives messages 
        // NOTICE
        //  this function should be called once, preferably from the content installer
        // SOURCE
        public static void Initialize(IApplicationWindowHooks hooks, System.IntPtr handle)
        {
            // Only the first call sets up the detector. Later calls are ignored, even with other
            // hooks or another handle.
            if (staticInstance != null)
                return;   

            staticInstance = new DeviceChangeDetector(hooks, handle); 
        }
        //****
         
        internal  void FireUsbDeviceChanged(uint vid, uint pid, bool arrived)
        {
            // Skips the call when nobody has subscribed, so a null delegate is never invoked.
            if (onUsbDeviceChanged == null)
                return;

            onUsbDeviceChanged(this, new UsbDeviceChangedEventArgs(vid, pid, arrived));
        }


        //****e* DeviceChangeDetector/
        // EVENT
        //   OnUsbDeviceChanged
        // FUNCTION
        //  Event for USB device changes 
        // Input
        // UsbDeviceChangedEventArgs.Arrived - true if device has arrived, false if it has been removed
        // 
        // EXAMPLE
        //   DeviceChangeDetector.OnUsbDeviceChanged += new UsbDeviceChangedEventHandler
        //     (DeviceChangeDetector_OnUsbDeviceChanged);
        //
        //   private void DeviceChangeDetector_OnUsbDeviceChanged(
        //      object sender, UsbDeviceChangedEventArgs e)
        //   {
        //      Trace.WriteLine(
        //         "Device changed, VID: " + e.VendorId 
        //         + " PID: " + e.ProductId, 
        //         "Location");
        //   }
        //
        // SOURCE
        private static event UsbDeviceChangedEventHandler onUsbDeviceChanged;
        /// <summary>
        /// Static event: handlers stay attached until they are removed. The sender is always the
        /// single detector instance.
        /// </summary>
        public static event UsbDeviceChangedEventHandler OnUsbDeviceChanged
        {
            add
            {
                onUsbDeviceChanged += value;
            }
            remove
            {
                onUsbDeviceChanged -= value;
            }
        }
        //****

    }
}

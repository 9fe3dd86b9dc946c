/*
 * Turns WM_DEVICECHANGE window messages about USB device interfaces into vendor and product ids
 * and passes them to the owning DeviceChangeDetector. RegisterDeviceNotification must first be run
 * against a window handle so that the system sends these messages for the USB device interface
 * class. Messages reach CheckDeviceMessages from the application window hook or from the message
 * filter. Both routes lead to CheckDeviceChange, which reads the broadcast header and copies out
 * the device name. It then parses that name with ParseDeviceString and raises the event through
 * OnDeviceChange.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TordeRio.Dix.Interfaces.ApplicationWindow;

namespace TordeRio.Dix.Tools.Devices
{
    class DeviceChangeDetectorIntern : IMessageFilter, IApplicationWindowMessageChecker
    {
        const int WM_DEVICECHANGE = 0x0219;
        DeviceChangeDetector parent;

        internal DeviceChangeDetectorIntern( DeviceChangeDetector  parent)
        {
            this.parent = parent; 
        }

        public void CheckDeviceMessages(ref Message msg)
        {
            if (msg.Msg == WM_DEVICECHANGE)
            {
                CheckDeviceChange(ref msg);
            }
        }

        void IApplicationWindowMessageChecker.CheckApplicationWindowMessage(ref Message m)
        {
            CheckDeviceMessages(ref m);
        }


        /// <summary>
        /// Returns false so the message is never consumed. It is only inspected and then goes on to
        /// normal dispatch.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            CheckDeviceMessages(ref m);
            return false;
        }


        /// <summary>
        /// Builds a DEV_BROADCAST_DEVICEINTERFACE filter for the USB device interface class GUID,
        /// copies it into unmanaged memory and registers the window handle for notifications. A
        /// zero return is only traced together with the last error; the caller gets no signal that
        /// registration failed.
        /// </summary>
        internal void RegisterDeviceNotification(System.IntPtr handle)
        {
            Win32.DEV_BROADCAST_DEVICEINTERFACE devBroadcastDeviceInterface = new Win32.DEV_BROADCAST_DEVICEINTERFACE();
            int size = Marshal.SizeOf(devBroadcastDeviceInterface);
            // The system reads dbcc_size to know the length of the structure, so it is set to the
            // marshalled size.
            devBroadcastDeviceInterface.dbcc_size = size;
            devBroadcastDeviceInterface.dbcc_devicetype = Win32.DBT_DEVTYPE_DEVICEINTERFACE;
            devBroadcastDeviceInterface.dbcc_reserved = 0;
            devBroadcastDeviceInterface.dbcc_classguid = Win32.GUID_DEVINTERFACE_USB_DEVICE;
            devBroadcastDeviceInterface.dbcc_name = 0;

            IntPtr devBroadcastDeviceInterfaceBuffer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(devBroadcastDeviceInterface, devBroadcastDeviceInterfaceBuffer, true);
            IntPtr r = Win32.RegisterDeviceNotification(
                handle, devBroadcastDeviceInterfaceBuffer, Win32.DEVICE_NOTIFY_WINDOW_HANDLE);
            if (r == System.IntPtr.Zero)
            {

                Trace.WriteLine( "ERROR in RegisterDeviceNotification: " + Win32.GetLastError(),
                    "DeviceChangeDetectorIntern");
            }
        }

        /// <summary>
        /// Finds "VID_" and "PID_" in the upper-cased name and reads the four characters after each
        /// as hex. Example: a name containing VID_1234&amp;PID_ABCD gives vid 0x1234 (4660) and pid
        /// 0xABCD (43981). A missing marker leaves that id at 0. Text that does not convert is
        /// traced and also leaves 0.
        /// </summary>
        void ParseDeviceString( string devString, out uint vid, out uint pid)
        {
            vid = 0;
            pid = 0; 

            string v = devString.ToUpper();
            int idx = v.IndexOf("VID_");
            string s;
            if (idx >= 0)
            {
                idx += 4;
                s = v.Substring(idx, 4);
                try
                {
                    vid = Convert.ToUInt32(s, 16);
                }
                catch (System.Exception ex)
                {
                    Trace.WriteLine("Error converting vid: " + s, "DeviceChangeDetector"); 
                    DixTrace.WriteException(ex, "DeviceChangeDetector");

                }

            }
            idx = v.IndexOf("PID_");
            if (idx >= 0)
            {
                idx += 4;
                s = v.Substring(idx, 4);
                try
                {
                    pid = Convert.ToUInt32(s, 16);
                }
                catch (System.Exception ex)
                {
                    Trace.WriteLine("Error converting pid: " + s, "DeviceChangeDetector");
                    DixTrace.WriteException(ex, "DeviceChangeDetector");
                }
            }

            return; 
        }

        /// <summary>
        /// The parent's event takes an "arrived" flag, so removed is inverted before the event is
        /// raised.
        /// </summary>
        void OnDeviceChange(string devString, uint vid, uint pid, bool removed )
        {
            if (removed)
            {
                Trace.WriteLine("OnDevice Removed: " + devString, "DeviceChangeDetector"); 
            }
            else
            {
                Trace.WriteLine("OnDevice Arrived: " + devString, "DeviceChangeDetector");
            }

            // fire Event
            parent.FireUsbDeviceChanged(vid, pid, (removed == false)); 

        }

        void CheckDeviceChange(ref Message msg)
        {
            Int32 wparam = (Int32)msg.WParam;
            Trace.WriteLine("OnDeviceChange: " + msg.ToString(), "DeviceChangeDetector");

            // Only arrival and remove-complete are handled. Any other wParam code is traced and
            // then dropped.
            if (wparam == Win32.DBT_DEVICEREMOVECOMPLETE || wparam == Win32.DBT_DEVICEARRIVAL)
            {
                bool removed = (wparam == Win32.DBT_DEVICEREMOVECOMPLETE);

                // Every DEV_BROADCAST header starts with a 4-byte size followed by the device
                // type. Reading offset 4 therefore works before the code knows which structure
                // LParam points to.
                Int32 deviceType = Marshal.ReadInt32(msg.LParam, 4);  // device type

                if (deviceType == Win32.DBT_DEVTYPE_DEVICEINTERFACE)
                {
                    Win32.DEV_BROADCAST_DEVICEINTERFACE1 deviceInterface = (Win32.DEV_BROADCAST_DEVICEINTERFACE1)Marshal.PtrToStructure(msg.LParam, typeof(Win32.DEV_BROADCAST_DEVICEINTERFACE1));
                    Int32 nameLength = 0;
                    string name = ""; 
                    // The marshalled name array has a fixed length. The name ends at the first
                    // NUL, or at the end of the array if it contains none.
                    foreach (char c in deviceInterface.dbcc_name)
                    {
                        if (c == '\0')
                        {
                            break; 
                        }
                        nameLength++; 
                    }
                    name = new string(deviceInterface.dbcc_name,  0, nameLength);

                    uint vid, pid; 
                    ParseDeviceString(name, out vid, out pid); 

                    OnDeviceChange( name, vid, pid, removed);
              }

            }




        }



    }
}

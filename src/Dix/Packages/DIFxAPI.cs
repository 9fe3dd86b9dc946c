/*
 * P/Invoke declarations for difxapi.dll that preinstall, install and uninstall a driver package
 * from the path of its INF file.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace TordeRio.Dix.Packages
{
    [ComVisible(false)]
    public class DIFxAPI
    {
        #region Imports 
        [DllImport("difxapi.dll")]
        public static extern int DriverPackagePreinstall(StringBuilder driverPackageInfPath, int Flags);
        /// <summary>
        /// NeedReboot is passed by reference so that the native call can report whether a restart
        /// is needed.
        /// </summary>
        [DllImport("difxapi.dll")]
        public static extern int DriverPackageUninstall(StringBuilder driverPackageInfPath, int Flags,
            System.IntPtr pInstallerInfo, ref bool NeedReboot);

        [DllImport("difxapi.dll")]
        public static extern int DriverPackageInstall(StringBuilder driverPackageInfPath, int Flags,
            System.IntPtr pAppInfo, ref bool NeedReboot);

        #endregion
    } // class
} // NameSpace

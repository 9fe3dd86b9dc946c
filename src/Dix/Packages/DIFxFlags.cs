/*
 * Driver package option bits; each value is a distinct power of two, from 1 to 32, so several
 * options combine with bitwise OR.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Packages
{
  [ComVisible(false)]
  public enum DIFxFlags
  {
    DRIVER_PACKAGE_REPAIR = 0x00000001,
    DRIVER_PACKAGE_SILENT = 0x00000002,
    DRIVER_PACKAGE_FORCE = 0x00000004,
    DRIVER_PACKAGE_ONLY_IF_DEVICE_PRESENT = 0x00000008,
    DRIVER_PACKAGE_LEGACY_MODE = 0x00000010,
    DRIVER_PACKAGE_DELETE_FILES = 0x00000020
  }
}

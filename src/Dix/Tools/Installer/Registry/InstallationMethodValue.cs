/*
 * Defines three installation-method values, hidden from COM; Unknown, being zero, is the default.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Tools.Installer.Registry
{
    [ComVisible(false)]
    public enum InstallationMethodValue { Unknown, Standard, DSSUpdater }
}

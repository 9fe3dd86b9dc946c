/*
 * Returns the executable path of the current process's grandparent, found through
 * TelveRixProcessTree, or an empty string when either parent lookup fails.
 */
using TordeRio.Dix.Tools;
using System.Diagnostics;
using System.Management;

namespace TordeRio.Dix.InstallerApplication.Special.CustomInstaller
{
    class SfxExePathCalculator
    {
        public static string GetExePath()
        {
            TelveRixProcessTree processTree = new TelveRixProcessTree();

            if (!processTree.BuildProcessTree(Process.GetCurrentProcess()))
            {
                return "";
            }
            return processTree.SfxInstallerPath;
        }
    }
}

/*
 * Walks two steps up the parent chain of a process with WMI Win32_Process queries and keeps the
 * process, its parent and its grandparent in properties. BuildProcessTree fills them in that order
 * and returns false at the first parent it cannot find, leaving the later properties unchanged.
 * SfxInstallerPath reads the grandparent's main module file name, so it has a value only after a
 * build that returned true.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.InstallerApplication.Special.CustomInstaller
{
    [ComVisible(false)]
    public class TelveRixProcessTree
    {
        public Process TelveRixProcess { get; private set; } = null;
        public Process CppInstallerProcess { get; private set; } = null;
        public Process SfxInstallerProcess { get; private set; } = null;

        public string SfxInstallerPath { get => SfxInstallerProcess?.MainModule.FileName; }

        public bool BuildProcessTreeFromTelveRixName()
        {
            // If several processes have this name, the first entry of the array is used, and the
            // order of that array is not specified.
            Process[] processesNamedTelveRix = Process.GetProcessesByName("TelveRix");
            if (processesNamedTelveRix.Length == 0)
            {
                return false;
            }
            return BuildProcessTree(processesNamedTelveRix[0]);
        }

        public bool BuildProcessTree(Process telveRixProcess)
        {
            TelveRixProcess = telveRixProcess;
            int? cppId = GetParentId(TelveRixProcess);
            if (!cppId.HasValue)
            {
                return false;
            }

            // GetProcessById throws ArgumentException if the parent has already exited between the
            // query and this call.
            CppInstallerProcess = Process.GetProcessById(cppId.Value);
            int? sfxId = GetParentId(CppInstallerProcess);
            if (!sfxId.HasValue)
            {
                return false;
            }

            SfxInstallerProcess = Process.GetProcessById(sfxId.Value);
            return true;
        }

        /// <summary>
        /// no need for processname search order is Id->Name
        /// </summary>
        private int? GetParentId(Process process)
        {
            // A null process yields null, which BuildProcessTree treats as no parent.
            if (process == null)
            {
                return null;
            }

            // The query selects only the parent id for this one process id; the first non-null
            // value is returned, and null comes back when WMI finds no row.
            using (ManagementObjectSearcher mos = new ManagementObjectSearcher(string.Format("select parentprocessid from win32_process where processid = {0}", process.Id)))
            {

                foreach (ManagementObject item in mos.Get())
                {
                    object parentProcessKey = item.Properties["parentprocessid"].Value;
                    if (parentProcessKey != null)
                    {
                        var parentProcessId = Convert.ToInt32(parentProcessKey);
                        return parentProcessId;
                    }
                }
            }
            return null;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Application
{
    /// <summary>
    /// Ordered list of application processes; per the manager contract there is at most one process
    /// per application name.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixApplicationProcesses : IList<IDixApplicationProcess>
    {
        /// <summary>
        /// Scans the packages directory for description files with the given name.
        /// Packages need a description file for the autostart functionality.
        /// This description file usually contains the map of the installed package.
        /// </summary>
        /// <returns>A list of the absolute paths of all found description files.</returns>
        List<String> GetApplicationDescriptionFiles(String descriptionFileName);

        /// <summary>
        /// Finds the process of the named application, or nothing if that application is not
        /// running.
        /// </summary>
        IDixApplicationProcess GetApplicationProcessByName(string appName);
    }
}

using System;
using System.Collections.Generic;
using TordeRio.Dix.Interfaces.License;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.Interfaces.Errors;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Application
{
    /// <summary>
    /// Central access point for the running application processes of a dix system; not exposed to
    /// COM, like every contract in these files.
    /// </summary>
    [ComVisible(false)]
    public interface IDixApplicationManager
    {
        /// <summary>
        /// Contains all active application processes
        /// </summary>
        IDixApplicationProcesses ApplicationProcesses { get; }

        /// <summary>
        /// Gets the local application.
        /// </summary>
        IDixApplication LocalApplication { get; }

        /// <summary>
        /// Gets the local application process.
        /// </summary>
        IDixApplicationProcess LocalApplicationProcess { get; }

        /// <summary>
        /// Gets the core application process.
        /// </summary>
        IDixApplicationProcess CoreApplicationProcess { get; }


        /// <summary>
        /// Gets an application process by its application name. There shall
        /// only be one instantiated application process per application
        /// at a time.
        /// </summary>
        /// <returns>Null if the application isn't running</returns>
        IDixApplicationProcess GetApplicationProcessByName(string appName);

        /// <summary>
        /// Variant of the lookup that also hands back an error through the out parameter, so
        /// callers can tell a failed lookup from an application that is simply not running.
        /// </summary>
        IDixApplicationProcess GetApplicationProcessByName(string appName, out IDixFatalError error);

        /// <summary>
        /// Gets the installer application process.
        /// </summary>
        ITelveRixApplicationProcess InstallerApplicationProcess { get; }



        /// <summary>
        /// Returns a dictionary of all application extensions
        /// </summary>
        /// <returns>application extension name (key), version(value)</returns>
        Dictionary<String, String> GetInstalledCoreExtensionComponents();


        /// <summary>
        /// Returns a list of license infos of all components
        /// </summary>
        /// <returns>[ComponentName, List of License Infos]</returns>
        Dictionary<string, List<IApplicationLicenseInfo>> GetInstalledLicenseInfos();


        /// <summary>
        /// This method will write a list off all running application
        /// into the log file.
        /// </summary>
        void LogApplicationProcessStatus();

        /// <summary>
        /// This method creates the main statemachine
        /// that should run all dix applications.
        /// </summary>
        /// <returns>The main statemachine</returns>
        IDixMainStateMachine CreateMainStatemachine();

        /// <summary>
        /// Does one or more running application or extension need
        /// the communication over the webservice to the
        /// core application?
        /// </summary>
        bool ApplicationsNeedWebServiceBinding();

        /// <summary>
        /// Gets the names of the automatically started applications, which are
        /// configured in the dix application configuration file.
        /// </summary>
        List<string> AutoStartApplications { get; }

        /// <summary>
        /// Checks whether application is installed.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <returns>True if application is installed on that computer.</returns>
        bool IsApplicationInstalled(string applicationName);
    }
}

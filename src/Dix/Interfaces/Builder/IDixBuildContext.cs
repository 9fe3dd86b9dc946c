/*
 * Hands a component builder the state of the running build: version, application name, code module
 * directory, current component, a vehicle data packages switch and custom parameters.
 */
using System;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Component;

namespace TordeRio.Dix.Interfaces.Builder
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixBuildContext
    {
        System.Version   BuildVersion { get; }
        String   ApplicationName { get; }
        String   CodeModuleDirectory { get; }
        IDixComponent CurrentComponent { get; }

        bool BuildVehicleDataPackagesEnabled { get; }

        /// <summary>
        /// Lets a builder add a file to the set of files to commit for this build.
        /// </summary>
        void AddFileToCommit(String file);
        /// <summary>
        /// Custom parameters can be configured in the component
        /// build settings.
        /// </summary>
        String CustomParameters { get; }
    }
}

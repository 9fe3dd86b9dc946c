using System;
using System.ServiceProcess;

namespace TordeRio.Dix.InstallerApplication.Installer
{
    internal static class CommonFunctions
    {
        /// <summary>
        /// The controller of the Windows service with this name, or null when no such service is
        /// registered.
        /// </summary>
        public static ServiceController GetServiceController(string serviceName)
        {
            foreach (ServiceController service in ServiceController.GetServices())
            {
                if (string.Equals(service.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase))
                {
                    return service;
                }
            }
            return null;
        }
    }
}

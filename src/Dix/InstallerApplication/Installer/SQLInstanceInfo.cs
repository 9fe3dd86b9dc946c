using System;

namespace TordeRio.Dix.InstallerApplication.Installer
{
    /// <summary>
    /// What SQLMSDEInstanceStatus found out about one SQL Server instance: name and service name
    /// always, the rest only when the instance is installed.
    /// </summary>
    internal class SQLInstanceInfo
    {
        public SQLInstanceInfo(string instanceName, string serviceName)
        {
            InstanceName = instanceName;
            ServiceName = serviceName;
        }

        public string InstanceName { get; private set; }
        public string ServiceName { get; private set; }
        public bool Installed { get; set; }
        public string VersionAsString { get; set; }
        public Guid ProductCode { get; set; }
        public string SQLPath { get; set; }
        public string Type { get; set; }
    }
}

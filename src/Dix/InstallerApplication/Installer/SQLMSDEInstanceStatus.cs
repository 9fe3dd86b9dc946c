/*
 * Reports whether a named SQL Server desktop engine instance is present. It first looks for the
 * Windows service derived from the instance name. Only if that service exists does it read the
 * instance's registry keys to fill in version, product code and install path. Every early exit
 * returns a bare SQLInstanceInfo built from just the instance and service names.
 */
using System;
using Microsoft.Win32;

namespace TordeRio.Dix.InstallerApplication.Installer
{
	internal class SQLMSDEInstanceStatus
	{
		public SQLMSDEInstanceStatus(string instanceName)
		{
            // Null or empty names are rejected; a name made only of spaces is accepted.
            if (instanceName == null || instanceName == "")
            {
                throw new Exception("the instanceName is empty");
            }
            InstanceName = instanceName;
		}

        private string InstanceName { get; set; }
		
		internal SQLInstanceInfo GetInstanceStatus()
		{
			if (IsServiceAvailable())
			{
				return GetInstanceInfoFromRegistry();
			}
            else
            {
                return new SQLInstanceInfo(InstanceName, ServiceName);
            }
		}

        private bool IsServiceAvailable()
        {
            if (CommonFunctions.GetServiceController(ServiceName) != null)
            {
                return true;
            }
            return false;
        }

        private string ServiceName
        {
            get
            {
                // For instance name "dix" this yields "MSSQL$DIX"; upper-casing is applied after
                // the concatenation.
                return ("MSSQL$" + InstanceName).ToUpper();
            }
        }

		private SQLInstanceInfo GetInstanceInfoFromRegistry()
		{
			string instanceKey = string.Format(@"SOFTWARE\Microsoft\Microsoft SQL Server\{0}", InstanceName.ToUpper());
			// The key is opened read-only; if it is missing, the caller gets the bare info below.
			RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(instanceKey, false);
            
			if (key == null)
			{
				return new SQLInstanceInfo(InstanceName, ServiceName);
			}
            
			RegistryKey versionKey = key.OpenSubKey(@"MSSQLServer\CurrentVersion");
			RegistryKey setupKey = key.OpenSubKey("Setup");
            
			if (versionKey == null || setupKey == null)
			{
				return new SQLInstanceInfo(InstanceName, ServiceName);
			}
            
			SQLInstanceInfo info = new SQLInstanceInfo(InstanceName, ServiceName);
			info.Installed = true;
			// CurrentVersion and SQLPath fall back to empty strings when those registry values are
			// absent.
			info.VersionAsString = versionKey.GetValue("CurrentVersion", "").ToString();
			string productCode = setupKey.GetValue("ProductCode", Guid.Empty).ToString();
			info.ProductCode = new System.Guid(productCode);
			info.SQLPath =  setupKey.GetValue("SQLPath", "").ToString();
            
			versionKey.Close();
			setupKey.Close();
			key.Close();
			info.Type = SQLTypes.MSDE;
			return info;
		}
	}
}

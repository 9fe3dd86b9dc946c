using System;
using System.Diagnostics;
using Microsoft.Win32;


#pragma warning disable 1591

namespace TordeRio.Dix.Tools.Installer.Registry
{
	/// <summary>
	/// Installation record of one application, stored in applicationName\Installation below the
	/// Dix key in HKLM. Reads never create the key; writes do. Handles are cached until Close.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ApplicationInstallationRegistry
	{
		/// <summary>
		/// Marks an absent or unreadable version, and IsApplicationInstalled rejects it.
		/// </summary>
		static readonly Version  InvalidVersion = new Version(0,0,0,0); 

		const string InstalledVersionKeyName = "InstalledVersion";
		const string InstallationStatusKeyName = "InstallationStatus";
		const string InstallationMethodKeyName = "InstallationMethod";
		const string RequiredCoreVersionKeyName = "RequiredCoreVersion";
		const string InstalledByInstallerVersionKeyName = "InstalledByInstallerVersion";

		/// <summary>
		/// MsiInstallation and ProductCode are only read in this class. No setter here writes them.
		/// </summary>
		const string MsiInstallationKeyName = "MsiInstallation";
		const string ProductCodeKeyName = "ProductCode";


		const string InstallationFolderKeyName = "InstallationFolder";
		const string LoggingFolderKeyName = "LoggingFolder";

		const string InstallationFolderCreatedKeyName = "InstallationFolderCreated";
		const string LoggingFolderCreatedKeyName = "LoggingFolderCreated";

		const string ApplicationDirectoryContainsVersionNumberName= "ApplicationDirectoryContainsVersionNumber";
		const string OriginalApplicationKeyName= "OriginalApplicationName";
		const string ApplicationDisplayNameKeyName= "ApplicationDisplayName";

		const string ApplicationGuidKeyName= "ApplicationGuid";

		string applicationName;
		RegistryKey readRegKey = null;
		RegistryKey writeRegKey = null;

		public ApplicationInstallationRegistry(string applicationName)
		{
			this.applicationName = applicationName;
		}

		public void Close()
		{
			if (readRegKey != null)
			{
				readRegKey.Close();
				readRegKey = null;
			}

			if (writeRegKey != null)
			{
				writeRegKey.Close();
				writeRegKey = null;
			}

		}


		string InstallerKeyPath
		{
			get
			{
                return  DixTools.AppendDirectorySeparator(@"SOFTWARE\TordeRio\Dix") 
						+ applicationName + @"\Installation";
			}
		}

		RegistryKey ReadRegKey
		{
			get
			{
				if (readRegKey == null)
				{
					// Null when the key is absent. The null is stored, so later reads try to open
					// the key again.
					readRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(InstallerKeyPath, false);
				}
				return readRegKey;
			}
		}

		RegistryKey WriteRegKey
		{
			get
			{
				if (writeRegKey == null)
				{
					// Opens the key writable and creates it, along with any missing parent keys,
					// when needed.
					writeRegKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(InstallerKeyPath);
				}
				if (writeRegKey == null)
				{
					Trace.WriteLine("Error creating Registry Key: " + InstallerKeyPath, "ApplicationInstallationRegistry");
				}
				return writeRegKey;
			}

		}

		 Version GetVersionFromString(string sversion)
		{
			try
			{
				return new Version(sversion);
			}
			catch
			{
				return InvalidVersion;
			}
		}

		Version GetVersionKey(string keyName)
		{
			if (ReadRegKey == null)
			{
				return InvalidVersion;
			}

			string sversion = (string)ReadRegKey.GetValue(keyName, "0.0.0.0");
			return GetVersionFromString(sversion);
		}

	 
		void SetVersionKey(string keyName, Version ver)
		{
			if (WriteRegKey == null)
			{
				return;
			}

			WriteRegKey.SetValue(keyName, ver.ToString());
			WriteRegKey.Flush();			
		}

		/// <summary>
		/// Deletes a single value and ignores one that is missing. In this class only the
		/// ApplicationDirectoryContainsVersionNumber setter calls it.
		/// </summary>
		void RemoveKey(string name)
		{
			if (WriteRegKey == null)
			{
				return;
			}
			WriteRegKey.DeleteValue(name, false);

		}

		string GetStringKey(string keyName)
		{
			if (ReadRegKey == null)
			{
				return "";
			}

			return (string)ReadRegKey.GetValue(keyName, "");
		}

		/// <summary>
		/// The text must parse with bool.TryParse, which accepts "true" or "false" in any case.
		/// Anything else, including an absent value, reads as false. Setters store
		/// value.ToString(), which gives "True" or "False" and parses back correctly.
		/// </summary>
		bool GetBoolKey(string keyName )
		{
			if (ReadRegKey == null)
			{
				return false;
			}

			bool  res;
			if (!bool.TryParse(GetStringKey(keyName), out res))
			{
				return false;
			}

			return res;
		}

		void SetStringKey(string keyName, string val)
		{
			if (WriteRegKey == null)
			{
				return;
			}

			WriteRegKey.SetValue(keyName, val);
			WriteRegKey.Flush();			
		}


		public Version InstalledVersion
		{
			get
			{
				return GetVersionKey(InstalledVersionKeyName);
			}
			set
			{
				SetVersionKey(InstalledVersionKeyName, value);
			}
		}

		public string  InstallationFolder
		{
			get
			{
				return GetStringKey(InstallationFolderKeyName);
			}
			set
			{
				SetStringKey(InstallationFolderKeyName, value);
			}
		}
		public string LoggingFolder
		{
			get
			{
				return GetStringKey(LoggingFolderKeyName);
			}
			set
			{
				SetStringKey(LoggingFolderKeyName, value);
			}

		}

        public bool  InstallationFolderCreated
		{
			get
			{
				return GetBoolKey(InstallationFolderCreatedKeyName);
			}
			set
			{
				SetStringKey(InstallationFolderCreatedKeyName, value.ToString());
			}


		}
		public bool LoggingFolderCreated
		{
			get
			{
				return GetBoolKey(LoggingFolderCreatedKeyName);
			}
			set
			{
				SetStringKey(LoggingFolderCreatedKeyName, value.ToString());
			}
		}
		/// <summary>
		/// Returns the raw stored text. InstalledVersion, by contrast, parses the same value and
		/// turns bad text into 0.0.0.0.
		/// </summary>
		public string InstalledVersionString
		{
			get
			{
				return GetStringKey(InstalledVersionKeyName);
			}
		}
		public InstallationStatusValue InstallationStatus
		{
			get
			{
				string val = GetStringKey(InstallationStatusKeyName);

				// An empty string means there is no key or no value, and both cases report
				// Unknown.
				if (val.Length == 0)
				{
					return InstallationStatusValue.Unknown;
				}

				try
				{
					// Enum.Parse here is case-sensitive and also accepts numeric strings, so "2"
					// parses even if no member has that value. A name that matches no member
					// throws, and the catch turns that into Unknown.
					object enumval = Enum.Parse(typeof(InstallationStatusValue), val);
					if (enumval == null)
					{
						return InstallationStatusValue.Unknown;
					}
					return (InstallationStatusValue)enumval;
				}
				catch
				{
					return InstallationStatusValue.Unknown;
				}

			}
			set
			{
				// Stored as the member name, which Enum.Parse reads back.
				SetStringKey(InstallationStatusKeyName, value.ToString());
			}
		}

		public InstallationMethodValue InstallationMethod
		{
			get
			{
				string val = GetStringKey(InstallationMethodKeyName);

				if (val.Length == 0)
				{
					return InstallationMethodValue.Unknown;
				}

				try
				{
					// Follows the same parsing rules as InstallationStatus: exact-case names or
					// numbers parse, and anything else gives Unknown.
					object enumval= Enum.Parse(typeof(InstallationMethodValue), val);
					if (enumval == null)
					{
						return InstallationMethodValue.Unknown;
					}
					return (InstallationMethodValue)enumval;
				}
				catch
				{
					return InstallationMethodValue.Unknown;
				}
			}
			set
			{
				SetStringKey(InstallationMethodKeyName, value.ToString());
			}
		}

		public System.Version RequiredCoreVersion
		{
			get
			{
				return GetVersionKey(RequiredCoreVersionKeyName);
			}
			set
			{
				SetVersionKey(RequiredCoreVersionKeyName, value);
			}
		}

		public string ApplicationGuid
		{
			get
			{
				return GetStringKey(ApplicationGuidKeyName);
			}
			set
			{
				SetStringKey(ApplicationGuidKeyName, value);
			}
		}



		public System.Version InstalledByInstallerVersion
		{
			get
			{
				return GetVersionKey(InstalledByInstallerVersionKeyName);
			}
			set
			{
				SetVersionKey(InstalledByInstallerVersionKeyName, value);
			}
		}


		public string OriginalApplicationName
		{
			get
			{
				return GetStringKey(OriginalApplicationKeyName);
			}
			set
			{
                SetStringKey(OriginalApplicationKeyName, value);

		    }
        }

		public string ApplicationDisplayName
		{
			get
			{
				return GetStringKey(ApplicationDisplayNameKeyName);
			}
			set
			{
				SetStringKey(ApplicationDisplayNameKeyName, value);

			}
		}

		public bool ApplicationDirectoryContainsVersionNumber
		{
			get
			{
				// Defaults to true. Only text equal to "false", in any case, turns it off, so an
				// absent value or key reads as true.
				return !GetStringKey(ApplicationDirectoryContainsVersionNumberName).Equals("false", StringComparison.InvariantCultureIgnoreCase);
			}
			set
			{
				// True is recorded by deleting the value, because absence already reads as true.
				// Only false is written, as "False".
				if (value)
				{
					RemoveKey(ApplicationDirectoryContainsVersionNumberName);
				}
				else
				{
					SetStringKey(ApplicationDirectoryContainsVersionNumberName, value.ToString());
				}

			}
		}

		public bool MsiInstallation
		{
			get
			{
				string s = GetStringKey(MsiInstallationKeyName);
				// Only "true", in any case, counts. An absent value or any other text reads as
				// false.
				return s.Equals("true", StringComparison.InvariantCultureIgnoreCase);
			}
		}

		public string ProductCode
		{
			get
			{
				return GetStringKey(ProductCodeKeyName);
			}

		}

		/// <summary>
		/// Requires both an Installed status and a version other than 0.0.0.0. A record whose
		/// status is set but whose version cannot be parsed is not installed.
		/// </summary>
		public bool IsApplicationInstalled()
		{
			if (InstallationStatus != InstallationStatusValue.Installed)
			{
				return false;
			}
			
			if (InstalledVersion == InvalidVersion)
			{
				return false;
			}

			return true;
		}

		public void DeinstallApplication()
		{
			// Removes the Installation subkey, and an absent key is not an error. DeleteSubKey
			// throws if the key still has subkeys. Cached handles remain open until Close is
			// called.
			Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(InstallerKeyPath, false);
		}



	}
}
#pragma warning restore 1591

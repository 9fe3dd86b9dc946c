/*
 * Models an installation description that is read from an XML ".dixinst" file. TelveRixInfo
 * carries the applications, application data and configurations on offer, the flags that steer the
 * installer's dialogs and steps, and the directories to take files from. LoadFromXmlFile reads the
 * file and records its path. Every source path is then resolved relative to that file's directory
 * unless an absolute one is given. DixUpdateInstallationZipFile packs a directory tree into a
 * password-protected, signed update archive, and unpacks such an archive into the temp directory,
 * pointing at the description file inside.
 */
namespace TordeRio.Dix.InstallerApplicationCommon
{
	using System;
	using System.Xml.Serialization;
	using System.IO;
    using System.Collections.Generic;
    using System.Diagnostics;
    using TordeRio.Dix.Interfaces;
    using TordeRio.Dix.Interfaces.Zip;
    using TordeRio.Dix.Microkernel;
    using TordeRio.Dix.Serializer;
    using TordeRio.Dix.Tools;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class InstallationFileSources
    {
        /// <summary>
        /// Each entry may be empty (use the default subfolder beside the description file), start
        /// with "." (relative to that file's directory) or be an absolute path;
        /// GetInstallationFilesDirectory applies these rules.
        /// </summary>
        public String Applications = "";
        public String Common = "";
        public String VehicleData = "";
        public String Licenses = "";
        public String DixSDK = "";
    }

    [ComVisible(false)]
    public class TelveRixInfoApplication
    {
        public bool Selected;
        public String ApplicationName = ""; //Kurzer, intern verwendeter Name (ohne Domain und FeatureKey)
        public String OriginalApplicationName = ""; //der original Name der Applikation ist der für die Komponente im Packaging und zB in den Testcases verwendeten Name (Domain.ApplicationName 
        public String ApplicationSfxInstallerName = "";
        public String DisplayName = "";
        public String Source = "";
        public String Version = "";
        public String ServicePackLevel = "";
        public String ApplicationInstallerExeFileName = "";
        public String DixSourceVersion = "";
        public String ReleaseCountry = "";
        /// <summary>
        /// A new instance starts with this set to true.
        /// </summary>
        public bool ApplicationDirectoryContainsVersionNumber = true;
    }

	[ComVisible(false)]
	public class TelveRixInfoApplicationData
	{
		public bool Selected;
		public String ApplicationName = "";
		public String DisplayName = "";
		public String Source = "";
		public String Version = "";
		public String Content = "";
	}

    [ComVisible(false)]    
    public class TelveRixInfoDixConfiguration
    {
        public bool Selected;
        public String Name = "";
        public String Country = ""; //leer für Weltweit
        public String DisplayName = "";
        public String Description = "";
        public String ConfigurationId = "";
    }

    [ComVisible(false)]
    public class TelveRixUserInteractions
    {
        /// <summary>
        /// Field initializers are the starting values of every new instance. Most flags start
        /// false, but MainFormVisible, UninstallLegacyDix, ExceptionOnMissingApplicationInfo,
        /// InstallDeviceDrivers and SystemPrepareEnabled start true.
        /// </summary>
        public bool MainFormVisible = true;
        public bool UninstallLegacyDix = true;
        public bool SelectLanguage = false;
        public bool SelectInstallationSource = false;
        public bool SelectDixConfiguration = false;
        public bool SelectDixCountry = false;
        public bool SelectApplications = false;
        public bool InstallationDone = false;
        public bool InstallSQLServer = false;
        public bool InstallDixSDK = false;
        public bool CheckSQLServerInstalled = false;
        public bool ExceptionOnMissingApplicationInfo = true;
        public bool DeinstallSQLServerMSDE2000 = false;
        public bool EnableLicenseAgreementCheck = false;
        public bool CloseDixApplications = false;
        public bool CloseVisualStudio = false;
        public bool CheckApplicationDependencies = false;
        public bool FilterApplicationsOnCountry = false;
        public bool InstallFonts = false;
        public bool InstallDeviceDrivers = true;
        public bool SetAccessRightsAndRegistry = false;
        public bool KillRunningDixApplications = false;
        public bool AskUserForContinuingInstallation = false;
        public bool CheckAdministrativeRights = false;
        public bool CheckWindowsInstallerVersion = false;
        public bool AutoInstallTelveRixApplication = false;
        public bool SelectAdditionalParameters = false;
        public bool PrepareSQLServer = false;
        public bool SystemPrepareEnabled = true;
        public String InstallComponentsOnNextApplicationStartType = "";
        public bool ReinstallAlreadyInstalledApplications = false;
        /// <summary>
        /// A new instance starts with -1 here.
        /// </summary>
        public int DixConfigurationId = -1;

        public String CustomParameters = "";
        public String CustomBuildInfos = "";
        public String SpecialInstallerName = "";

        public TelveRixUserInteractions()
        {
        }

    }

    [ComVisible(false)]
    public class TelveRixInfo
    {
        public static readonly String TelveRixInfoFileExtension = "dixinst";
        /// <summary>
        /// This gives "TelveRixInfo.dixinst".
        /// </summary>
        public static readonly String TelveRixInfoFileName = "TelveRixInfo." + TelveRixInfoFileExtension;

        /// <summary>
        /// One serializer instance is shared by every call to LoadFromXmlFile.
        /// </summary>
        static public DixSerializer<TelveRixInfo> Serializer = new DixSerializer<TelveRixInfo>();

        public bool ApplicationDowngradeEnabled;
        public TelveRixUserInteractions UserInteractions;
        public InstallationFileSources Sources;

        /// <summary>
        /// Writes each list entry as an &lt;Application&gt; element instead of using the type name.
        /// </summary>
        [XmlArrayItem(ElementName = "Application")]
        public List<TelveRixInfoApplication> Applications;

        [XmlArrayItem(ElementName = "ApplicationData")]
        public List<TelveRixInfoApplicationData> ApplicationsData;

        [XmlArrayItem(ElementName = "DixConfiguration")]
        public List<TelveRixInfoDixConfiguration> DixConfigurations;

        public String InstallationName = "";
        public String InstallationDisplayName = "";
        public String InstallationType = "";
        //used for additional components (eg. benchTestPackage installs benchComponents)
        public String InstallationContent = "";

        public String SpecialContextName = "";

        public String InstallationVariant = "";

        /// <summary>
        /// This is filled only through InstallationSource, which LoadFromXmlFile sets after reading
        /// the file.
        /// </summary>
        private String installationSource;

        public TelveRixInfo()
        {
            // Lists and sub-objects are created up front, so a new instance never starts with null
            // collections, flags or sources.
            Applications = new List<TelveRixInfoApplication>();
            ApplicationsData = new List<TelveRixInfoApplicationData>();
            DixConfigurations = new List<TelveRixInfoDixConfiguration>();
            UserInteractions = new TelveRixUserInteractions();
            Sources = new InstallationFileSources();
        }

        /// <summary>
        /// InstallationSource is the directory of the loaded file plus a separator, e.g.
        /// "C:\Setup\TelveRixInfo.dixinst" gives "C:\Setup\".
        /// </summary>
        [XmlIgnore]
        public String InstallationSourcePath
        {
            get
            {
                return DixTools.AppendDirectorySeparator(Path.GetDirectoryName(installationSource));
            }
        }

        /// <summary>
        /// Holds the full path of the description file; every derived source path and
        /// IsAtBuildmachine depend on it.
        /// </summary>
        [XmlIgnore]
        public String InstallationSource
        {
            get
            {
                return installationSource;
            }
            set
            {
                installationSource = value;
            }
        }

        public bool IsAtBuildmachine()
        {
            // This is a case-insensitive UNC prefix check. With build machine name "BuildHost" and
            // source path \\buildhost\share\Setup\, the prefix \\buildhost\ matches and the result
            // is true.
            String installationSourcePath = "\\\\" + DixProject.BuildmachineName.ToLower() + "\\";
            if (InstallationSourcePath.ToLower().StartsWith(installationSourcePath))
            {
                return true;
            }
            return false;
        }
        
        public String GetBuildRoot(String version)
        {
            if (IsAtBuildmachine())
            {
                return DixProject.GetBuildmachineBuildShare(version);
            }
                       
            String key = "projects";
            // Finds the first "projects" in the lowercased path. For example,
            // D:\Projects3-1\Setup\ gives pos 3, and Substring(0, 11) is D:\Projects. Version
            // "3-2" then yields D:\Projects3-2\Build\, so the version replaces whatever followed
            // "projects" in that folder name.
            int pos = InstallationSourcePath.ToLower().IndexOf(key);
            if (pos < 0)
            {
                throw new Exception("TelveRixInfo file is not below ProjectsX-Y");
            }

            String result = InstallationSourcePath.Substring(0, pos + key.Length);
            result += version; 
            result += "\\Build\\"; 
            return result;
        }

        [XmlIgnore]
        public String ApplicationsSourcePath
        {
            get
            {
                // Each source path property resolves its Sources entry, using its fixed default
                // folder name when the entry is empty.
                return GetInstallationFilesDirectory(Sources.Applications, "Applications");
            }
        }

        [XmlIgnore]
        public String CommonSourcePath
        {
            get
            {
                return GetInstallationFilesDirectory(Sources.Common, "Common");
            }
        }

        [XmlIgnore]
        public String VehicleDataSourcePath
        {
            get
            {
                return GetInstallationFilesDirectory(Sources.VehicleData, "VehicleData");
            }
        }

        [XmlIgnore]
        public String LicensesSourcePath
        {
            get
            {
                return GetInstallationFilesDirectory(Sources.Licenses, "Licenses");
            }
        }

        [XmlIgnore]
        public String DixSDKSourcePath
        {
            get
            {
                return GetInstallationFilesDirectory(Sources.DixSDK, "DixSDK");
            }
        }
        
        public void SelectConfiguration(string configurationId)
        {
            // All selections are cleared first, so afterwards at most the first configuration with
            // a matching id is selected; an unknown id leaves none selected.
            foreach (TelveRixInfoDixConfiguration configuration in DixConfigurations)
            {
                configuration.Selected = false;
            }
            foreach (TelveRixInfoDixConfiguration configuration in DixConfigurations)
            {
                if (configuration.ConfigurationId == configurationId)
                {
                    configuration.Selected = true;
                    return;
                }
            }
        }

        public void SelectAllConfigurations()
        {
            // After this, GetSelectedConfigurationId and GetSelectedCountry report the first
            // configuration in list order.
            foreach (TelveRixInfoDixConfiguration configuration in DixConfigurations)
            {
                configuration.Selected = true;
            }
        }

        public string GetSelectedConfigurationId()
        {
            // Returns the first selected entry in list order, or "" when none is selected or the
            // list is empty.
            foreach (TelveRixInfoDixConfiguration configuration in DixConfigurations)
            {
                if (configuration.Selected)
                {
                    return configuration.ConfigurationId;
                }
            }
            return "";
        }

        public String GetSelectedCountry()
        {
            // An empty result cannot tell "nothing selected" apart from a selected configuration
            // whose Country is empty.
            foreach (TelveRixInfoDixConfiguration configuration in DixConfigurations)
            {
                if (configuration.Selected)
                {
                    return configuration.Country;
                }
            }
            return "";
        }

		public static TelveRixInfo LoadFromXmlFile(string xmlFile)
		{
			TelveRixInfo info = TelveRixInfo.Serializer.FromXmlFile(xmlFile);
			// Recording the file path lets the source path properties resolve relative entries; an
			// instance built any other way has no source until InstallationSource is set.
			info.InstallationSource = xmlFile;
			return info;
		}

        private String GetInstallationFilesDirectory(String dir, String defaultDirName)
        {
            String path;
            // Examples with InstallationSourcePath C:\Setup\: "" with default "Licenses" gives
            // C:\Setup\Licenses\, and "../Tools" gives GetFullPath of C:\Setup\../Tools, which is
            // C:\Tools\. E:\Data is used as is and only gets a trailing separator.
            if (dir.Length == 0)
            {
                path = InstallationSourcePath + defaultDirName;
            }
            else if (dir.StartsWith("."))
            {
                //The rel. path to the installer file directory is given by the file within xml entry
                //(eg. ".", "./Fonts", "../Tools"
                path = Path.GetFullPath(InstallationSourcePath + dir);
            }
            else
            {
                //absolute path
                path = dir;
            }
            return DixTools.AppendDirectorySeparator(path);
        }
    }

	[ComVisible(false)]
	public class DixUpdateInstallationZipFile
	{
		public const string DixUpdateExtension = "dixupdate";
		/// <summary>
		/// This value is used both to zip in CreateArchive and to unzip in UnzipArchive, so the two
		/// must agree for an archive to open.
		/// </summary>
		public const string UpdateArchivePassword = "<UPDATE_ARCHIVE_PASSWORD>";

		public void CreateArchive(String archivePath, String sfxFilesDir, bool includeInstallerExe)
		{            
			// The staging folder %TEMP%\DixUpdateBuilder\Update\ is deleted and recreated so no
			// files from an earlier build slip into the archive.
			String tempDir = DixTools.AppendDirectorySeparator(System.IO.Path.GetTempPath()) + "DixUpdateBuilder" + "\\"+ "Update" + "\\";
			DixDirectory.Delete(tempDir);
			DixDirectory.Create(tempDir);

			DixDirectory.Copy(sfxFilesDir, tempDir);
			
			if (! includeInstallerExe)
			{
				// Without the installer exe, every subfolder under Installer and the .exe files
				// directly in it are removed from the staged copy. Other files there stay, and
				// sfxFilesDir itself is untouched. Installer must exist in the copy, or
				// Directory.GetDirectories throws.
				string telveRixDir = tempDir + "Installer"+"\\";
				foreach (string subDir in Directory.GetDirectories(telveRixDir, "*.*", SearchOption.AllDirectories))
				{
					DixDirectory.Delete(subDir);
				}
				foreach (string exeFile in Directory.GetFiles(telveRixDir, "*.exe"))
				{
					DixFile.Delete(exeFile);
				}
			}
			
			DixObjectFactory.CreateObject<IDixZip>().ZipDirectory(archivePath, tempDir, true, UpdateArchivePassword);

			TordeRio.Dix.SignTool.DixSignTool obSignTool = new TordeRio.Dix.SignTool.DixSignTool();
			// A nonzero sign result aborts with an ApplicationException after the archive has been
			// written. The staging folder then stays until the next CreateArchive clears it.
			int iSignResult = obSignTool.Sign(archivePath);
			Trace.WriteLine(String.Format("DixSigTool Sign {0} result: {1}", archivePath, iSignResult));
			if (iSignResult != 0)
			{
				Trace.WriteLine("Abort Build - attempt to sign failed");
				throw new System.ApplicationException("Error signing the Archive.");
			}

			DixDirectory.Delete(tempDir);
		}

		public string UnzipArchive(string archivePath, out string telveRixInfoFilePath)
		{
			// Extraction goes to %TEMP%\DixUpdateInstaller\, which is wiped first. It is not
			// deleted here; the next UnzipArchive wipes it.
			String tempDir = DixTools.AppendDirectorySeparator(Path.GetTempPath()) + "DixUpdateInstaller" + "\\";
			DixDirectory.Delete(tempDir);
			DixDirectory.Create(tempDir);

			DixObjectFactory.CreateObject<IDixZip>().UnzipDirectory(archivePath, tempDir, UpdateArchivePassword);

			// The description file is expected at Update\Installer\TelveRixInfo.dixinst inside the
			// extracted tree; whether it exists is not checked.
			telveRixInfoFilePath = tempDir + "Update" + "\\" + "Installer" + "\\" + TelveRixInfo.TelveRixInfoFileName;
			return tempDir;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.Installer.Registry;

namespace TordeRio.Dix.InstallerApplication.Special.CustomInstaller
{
    /// <summary>
    /// Tells the custom installer whether it installs or uninstalls.
    /// </summary>
    enum InstallerMode
    {
        Installation,
        Deinstallation
    }

    /// <summary>
    /// Unknown (0) is the state before the logging directory has been checked.
    /// </summary>
    enum CustomLoggingDirStatus
    {
        Unknown,
        CustomLoggingDirExists,
        CustomLoggingDirDoesNotExists,
        /// <summary>
        /// Set when checking the directory threw, as opposed to plainly not existing.
        /// </summary>
        CustomLoggingDirException
    }

    /// <summary>
    /// The custom installation the command line asks for (-installationfolder, -loggingfolder,
    /// -removeloggingfiles, -addtoappsandfeatures, -adddeinstalllink, also from a -configurationfile
    /// parameter XML). Each installed application keeps the folders in its installation record, so
    /// its deinstallation removes what the installation added.
    /// </summary>
    class CustomInstallerContext
    {
        /// <summary>
        /// A parameter XML: &lt;CommandLineParameters&gt; with one element per switch, named as the
        /// switch, its text the switch's value, e.g. &lt;InstallationFolder&gt;C:\Dix&lt;/InstallationFolder&gt;.
        /// </summary>
        public const string ParameterXmlRootElementName = "CommandLineParameters";
        private static readonly string[] ParameterXmlOptions = { "installationfolder", "loggingfolder", "removeloggingfiles", "userinteractive", "installervisible", "addtoappsandfeatures", "adddeinstalllink" };
        private const string LogName = "CustomInstaller";

        /// <summary>
        /// The context of this run; Program sets it from the command line.
        /// </summary>
        public static CustomInstallerContext Current = new CustomInstallerContext();

        public InstallerMode Mode = InstallerMode.Installation;
        public string InstallationFolder = "";
        public string LoggingFolder = "";
        public bool InstallationFolderCreated;
        public bool LoggingFolderCreated;
        public bool RemoveLoggingFiles;
        public bool AddToAppsAndFeatures;
        public bool AddDeinstallLink;
        public CustomLoggingDirStatus LoggingDirStatus = CustomLoggingDirStatus.Unknown;

        /// <summary>
        /// InstallerOptionValueMissing when a folder switch came without a value, else Ok.
        /// </summary>
        public TelveRixApplicationErrorCodes CommandLineStatus = TelveRixApplicationErrorCodes.Ok;

        public CustomInstallerContext()
        {
        }

        /// <summary>
        /// Takes the switches and creates a missing logging folder, before logging starts in it.
        /// </summary>
        public CustomInstallerContext(TelveRixCommandLine commandLine)
        {
            Mode = commandLine.deinstallOption.Value || commandLine.deinstallDataOption.Value ? InstallerMode.Deinstallation : InstallerMode.Installation;
            InstallationFolder = commandLine.installationFolderOption.Parameter;
            LoggingFolder = commandLine.loggingFolderOption.Parameter;
            RemoveLoggingFiles = commandLine.removeLoggingFilesOption.Value;
            AddToAppsAndFeatures = commandLine.addToAppsAndFeaturesOption.Value;
            AddDeinstallLink = commandLine.addDeinstallLinkOption.Value;
            if ((commandLine.installationFolderOption.OptionAvailable && InstallationFolder.Length == 0) || (commandLine.loggingFolderOption.OptionAvailable && LoggingFolder.Length == 0))
            {
                CommandLineStatus = TelveRixApplicationErrorCodes.InstallerOptionValueMissing;
            }
            if (LoggingFolder.Length > 0)
            {
                CreateLoggingFolder();
            }
        }

        private void CreateLoggingFolder()
        {
            try
            {
                if (!Directory.Exists(LoggingFolder))
                {
                    DixDirectory.Create(LoggingFolder);
                    LoggingFolderCreated = true;
                }
                LoggingDirStatus = Directory.Exists(LoggingFolder) ? CustomLoggingDirStatus.CustomLoggingDirExists : CustomLoggingDirStatus.CustomLoggingDirDoesNotExists;
            }
            catch
            {
                LoggingDirStatus = CustomLoggingDirStatus.CustomLoggingDirException;
            }
        }

        /// <summary>
        /// The switches a parameter XML holds, as command line arguments ("-name=value").
        /// </summary>
        public static TelveRixApplicationErrorCodes ReadParameterXml(string path, out List<string> arguments)
        {
            arguments = new List<string>();
            if (path.Length == 0)
            {
                return TelveRixApplicationErrorCodes.CommandLineParameterXmlPathIsEmpty;
            }
            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || !File.Exists(path))
            {
                return TelveRixApplicationErrorCodes.CommandLineParameterXmlPathIsInvalid;
            }
            XElement root;
            try
            {
                root = XElement.Load(path);
            }
            catch (XmlException e)
            {
                Trace.WriteLine("Invalid parameter XML " + path + ": " + e.Message, LogName);
                return TelveRixApplicationErrorCodes.CommandLineParameterXmlInvalid;
            }
            catch (Exception e)
            {
                DixTrace.WriteException(e, LogName);
                return TelveRixApplicationErrorCodes.CommandLineParameterXmlException;
            }
            if (root.Name.LocalName != ParameterXmlRootElementName)
            {
                return TelveRixApplicationErrorCodes.CommandLineParameterXmlInvalidRootElement;
            }
            foreach (XElement option in root.Elements())
            {
                string name = option.Name.LocalName.ToLowerInvariant();
                if (!ParameterXmlOptions.Contains(name))
                {
                    Trace.WriteLine("Invalid option in parameter XML " + path + ": " + option.Name.LocalName, LogName);
                    return TelveRixApplicationErrorCodes.CommandLineParameterXmlInvalidOption;
                }
                arguments.Add("-" + name + "=" + option.Value.Trim());
            }
            return TelveRixApplicationErrorCodes.Ok;
        }

        /// <summary>
        /// Traces the custom settings; creates a missing installation folder.
        /// </summary>
        public TelveRixApplicationErrorCodes PrepareInstallation()
        {
            Trace.WriteLine(string.Format("Mode={0} InstallationFolder='{1}' LoggingFolder='{2}' LoggingDirStatus={3} LoggingFolderCreated={4} RemoveLoggingFiles={5} AddToAppsAndFeatures={6} AddDeinstallLink={7}",
                Mode, InstallationFolder, LoggingFolder, LoggingDirStatus, LoggingFolderCreated, RemoveLoggingFiles, AddToAppsAndFeatures, AddDeinstallLink), LogName);
            if (Mode != InstallerMode.Installation || InstallationFolder.Length == 0 || Directory.Exists(InstallationFolder))
            {
                return TelveRixApplicationErrorCodes.Ok;
            }
            try
            {
                DixDirectory.Create(InstallationFolder);
                InstallationFolderCreated = true;
                Trace.WriteLine("Installation folder created: " + InstallationFolder, LogName);
                return TelveRixApplicationErrorCodes.Ok;
            }
            catch (Exception e)
            {
                DixTrace.WriteException(e, LogName);
                return TelveRixApplicationErrorCodes.CustomInstallationFolderCreationFailed;
            }
        }

        /// <summary>
        /// After an application is installed: the folders go into its installation record, and with
        /// -addtoappsandfeatures an Apps &amp; Features entry (keyed by the record's ApplicationGuid)
        /// that runs the self-extracting exe (else TelveRix.exe) with /deinstall when -adddeinstalllink is given.
        /// </summary>
        public void ApplicationInstalled(string applicationName, string applicationDisplayName, Version applicationVersion)
        {
            ApplicationInstallationRegistry appReg = new ApplicationInstallationRegistry(applicationName);
            try
            {
                if (InstallationFolder.Length > 0)
                {
                    appReg.InstallationFolder = InstallationFolder;
                    appReg.InstallationFolderCreated = InstallationFolderCreated;
                }
                if (LoggingFolder.Length > 0)
                {
                    appReg.LoggingFolder = LoggingFolder;
                    appReg.LoggingFolderCreated = LoggingFolderCreated;
                }
                if (AddToAppsAndFeatures)
                {
                    if (appReg.ApplicationGuid.Length == 0)
                    {
                        appReg.ApplicationGuid = Guid.NewGuid().ToString("B");
                    }
                    new AppsAndFeatures(new Guid(appReg.ApplicationGuid)).AddToAppsAndFeatures(applicationVersion, applicationDisplayName, GetExePath(), AddDeinstallLink);
                }
            }
            catch (Exception e)
            {
                DixTrace.WriteException(e, LogName);
            }
            finally
            {
                appReg.Close();
            }
        }

        /// <summary>
        /// Before an application's installation record is removed: its Apps &amp; Features entry goes,
        /// with -removeloggingfiles its logging files (the folder too when the installation created
        /// it), and an installation folder the installation created once it is empty.
        /// </summary>
        public void ApplicationDeinstalled(string applicationName)
        {
            ApplicationInstallationRegistry appReg = new ApplicationInstallationRegistry(applicationName);
            try
            {
                if (appReg.ApplicationGuid.Length > 0)
                {
                    // A missing entry (never added, or removed by hand) must not keep the files below.
                    try
                    {
                        new AppsAndFeatures(new Guid(appReg.ApplicationGuid)).RemoveFromAppsAndFeatures();
                    }
                    catch (Exception e)
                    {
                        DixTrace.WriteException(e, LogName);
                    }
                }
                if (RemoveLoggingFiles && appReg.LoggingFolder.Length > 0)
                {
                    if (appReg.LoggingFolderCreated)
                    {
                        DixDirectory.Delete(appReg.LoggingFolder);
                    }
                    else
                    {
                        DixDirectory.DeleteFiles(appReg.LoggingFolder, "*");
                    }
                }
                string folder = appReg.InstallationFolder;
                if (appReg.InstallationFolderCreated && Directory.Exists(folder) && !Directory.EnumerateFileSystemEntries(folder).Any())
                {
                    Directory.Delete(folder);
                }
            }
            catch (Exception e)
            {
                DixTrace.WriteException(e, LogName);
            }
            finally
            {
                appReg.Close();
            }
        }

        private static string GetExePath()
        {
            try
            {
                string sfxExePath = SfxExePathCalculator.GetExePath();
                if (!string.IsNullOrEmpty(sfxExePath))
                {
                    return sfxExePath;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("No self-extracting exe: " + e.Message, LogName);
            }
            return Assembly.GetExecutingAssembly().Location;
        }
    }
}

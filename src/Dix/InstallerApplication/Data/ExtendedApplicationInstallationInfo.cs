using System;
using System.Diagnostics;
using System.IO;
using TordeRio.Dix.Application;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplicationCommon;
using TordeRio.Dix.Interfaces.Application;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.DataGrid;
using TordeRio.Dix.Tools.Installer.Registry;

namespace TordeRio.Dix.InstallerApplication.Data
{
    /// <summary>
    /// One application of the TelveRixInfo together with its source folder, its
    /// DixApplicationInfo.xml and the version installed on this machine; one row of the grid.
    /// </summary>
    class ExtendedApplicationInstallationInfo : IDataCollectionItemAdapter
    {
        /// <summary>
        /// These keys tie GetColumnInfo to GetValue and SetValue; a column added in one place needs
        /// a matching case in the others.
        /// </summary>
        private const string SelectedKey = "Selected";
        private const string DisplayNameKey = "DisplayName";
        private const string InstalledVersionKey = "InstalledVersion";
        private const string NewVersionKey = "NewVersion";

        static readonly Version EmptyVersion = new Version(0, 0, 0, 0);

        public bool Selected = false;
        public TelveRixInfoApplication TelveRixInfoApplication;
        public DixApplicationInfo ApplicationInfo;
        public string ApplicationSourceDirectory = "";
        /// <summary>
        /// True only when the info file was read and gave a version other than 0.0.0.0.
        /// </summary>
        public bool AppliationInfoValid = false;
        public string ApplicationDisplayName = "";
        public Version NewVersion = EmptyVersion;
        public Version InstalledVersion = EmptyVersion;
        public Version RequiredCoreVersion = EmptyVersion;

        public ExtendedApplicationInstallationInfo(TelveRixInfoApplication app, TelveRixInfo info)
        {
            TelveRixInfoApplication = app;
            ApplicationSourceDirectory = GetApplicationSourceDirectory(app, info);

            ApplicationInstallationRegistry appReg = new ApplicationInstallationRegistry(app.ApplicationName);
            if (appReg.IsApplicationInstalled())
            {
                InstalledVersion = GetFourPartVersion(appReg.InstalledVersion);
            }
            appReg.Close();

            string appInfoFile = ApplicationSourceDirectory + DixApplicationInfo.ApplicationInfoFileName;
            if (!File.Exists(appInfoFile))
            {
                Trace.WriteLine("Missing application info: " + appInfoFile, "TelveRix");
                // With ExceptionOnMissingApplicationInfo the whole installation source counts as broken.
                if (info.UserInteractions.ExceptionOnMissingApplicationInfo)
                {
                    throw new FileNotFoundException("Missing application info", appInfoFile);
                }
                return;
            }
            ApplicationInfo = DixApplicationInfo.Serializer.FromXmlFile(appInfoFile);

            // A version given in the TelveRixInfo overrides the one in the info file; an empty
            // string means none was given.
            string version = app.Version.Length > 0 ? app.Version : ApplicationInfo.ApplicationVersion;
            NewVersion = GetFourPartVersion(DixVersion.CreateVersionFromString(version));
            // The core application needs no core version, so its RequiredCoreVersion stays
            // 0.0.0.0.
            if (!IsCoreApplication())
            {
                RequiredCoreVersion = GetFourPartVersion(DixVersion.CreateVersionFromString(ApplicationInfo.RequiredCoreVersion));
            }
            // The display name comes from the TelveRixInfo, then the info file, then the bare
            // application name, and the result is passed through ApplicationDisplayNames.
            string displayName = app.DisplayName.Length > 0 ? app.DisplayName : ApplicationInfo.ApplicationDisplayName;
            ApplicationDisplayName = ApplicationDisplayNames.GetApplicationDisplayName(app.ApplicationName, string.IsNullOrEmpty(displayName) ? app.ApplicationName : displayName);
            AppliationInfoValid = NewVersion != EmptyVersion;
        }

        public string ApplicationName
        {
            get { return TelveRixInfoApplication.ApplicationName; }
        }

        /// <summary>
        /// Falls back to ApplicationName when the TelveRixInfo gives no original name.
        /// </summary>
        public string OriginalApplicationName
        {
            get
            {
                if (TelveRixInfoApplication.OriginalApplicationName.Length > 0)
                {
                    return TelveRixInfoApplication.OriginalApplicationName;
                }
                return ApplicationName;
            }
        }

        public bool IsCoreApplication()
        {
            return ApplicationName == DixApplicationNames.CoreApplication;
        }

        /// <summary>
        /// Source empty: the application's folder below the applications source; "./x", "../x" or a
        /// plain name: relative to the applications source; a rooted path is used as it is.
        /// </summary>
        public static string GetApplicationSourceDirectory(TelveRixInfoApplication app, TelveRixInfo info)
        {
            // Example: with ApplicationsSourcePath "C:\Src\" and Source "../Tools", concatenation
            // gives "C:\Src\../Tools" and GetFullPath resolves it to "C:\Tools". Because the parts
            // are concatenated rather than combined, ApplicationsSourcePath needs its trailing
            // separator.
            string source = app.Source.Length > 0 ? app.Source : app.ApplicationName;
            if (!Path.IsPathRooted(source))
            {
                source = Path.GetFullPath(info.ApplicationsSourcePath + source);
            }
            // The constructor and GetApplicationInstallerExePath append file names directly to
            // this folder, so it must end with a separator.
            return DixTools.AppendDirectorySeparator(source);
        }

        static Version GetFourPartVersion(Version v)
        {
            return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
        }

        /// <summary>
        /// The folder the deinstaller looks for: &lt;install dir&gt;&lt;App&gt;.&lt;major.minor.build&gt;.0\, or
        /// &lt;install dir&gt;&lt;App&gt;\ when the application's folder carries no version number.
        /// </summary>
        public string GetApplicationInstallDirectory()
        {
            string s = Globals.Directories.GetInstallDirectory() + ApplicationName;
            if (ApplicationDirectoryContainsVersionNumber)
            {
                s = s + '.' + new Version(NewVersion.Major, NewVersion.Minor, NewVersion.Build, 0).ToString(4);
            }
            return DixTools.AppendDirectorySeparator(s);
        }

        public bool ApplicationDirectoryContainsVersionNumber
        {
            // When global support for unversioned folders is off, every application gets a
            // versioned folder, whatever its own flag says.
            get { return !Globals.ApplicationDirectoryWithNoVersionNumberSupportEnabled || TelveRixInfoApplication.ApplicationDirectoryContainsVersionNumber; }
        }

        /// <summary>
        /// The installer exe named in the TelveRixInfo, else the one in DixApplicationInfo.xml, else the
        /// application's main exe; looked for in the source folder.
        /// </summary>
        public string GetApplicationInstallerExePath()
        {
            string exe = TelveRixInfoApplication.ApplicationInstallerExeFileName;
            if (string.IsNullOrEmpty(exe) && ApplicationInfo != null)
            {
                exe = ApplicationInfo.ApplicationInstallerExeFileName;
            }
            if (string.IsNullOrEmpty(exe))
            {
                // The fallback uses OriginalApplicationName, which may differ from
                // ApplicationName.
                exe = Globals.GetApplicationExeName(OriginalApplicationName);
            }
            return ApplicationSourceDirectory + Globals.AddExeExtension(exe);
        }

        /// <summary>
        /// Whether this version may go onto the machine: the same version again only when reinstalls
        /// are allowed, an older one only with downgrades enabled; a service pack only onto the same
        /// major.minor.build.
        /// </summary>
        public TelveRixApplicationErrorCodes CheckInstallation(bool reinstallAllowed, bool downgradeAllowed)
        {
            if (!string.IsNullOrEmpty(TelveRixInfoApplication.ServicePackLevel))
            {
                if (InstalledVersion == EmptyVersion)
                {
                    return TelveRixApplicationErrorCodes.APPLICATION_MUST_BE_INSTALLED_BEOFRE_SERVICE_PACK_IS_INSTALLED;
                }
                if (InstalledVersion.Major != NewVersion.Major || InstalledVersion.Minor != NewVersion.Minor || InstalledVersion.Build != NewVersion.Build)
                {
                    return TelveRixApplicationErrorCodes.SERVICE_PACK_CANNOT_BE_APPLIED_TO_CURRENTLY_INSTALLED_APPLICATION;
                }
            }
            // With nothing installed, InstalledVersion is 0.0.0.0. That never exceeds NewVersion
            // and equals it only when no new version could be read. In that case this check
            // reports the version as already installed unless reinstalls are allowed.
            if (InstalledVersion == NewVersion && !reinstallAllowed)
            {
                return TelveRixApplicationErrorCodes.APPLICATION_VERSION_IS_ALREADY_INSTALLED;
            }
            if (InstalledVersion > NewVersion && !downgradeAllowed)
            {
                return TelveRixApplicationErrorCodes.A_NEWER_APPLICATION_VERSION_IS_ALREADY_INSTALLED;
            }
            return TelveRixApplicationErrorCodes.Ok;
        }

        public static DataGridColumnInfos GetColumnInfo()
        {
            DataGridColumnInfos cis = new DataGridColumnInfos();

            DataGridColumnInfo ci;
            // Selected is the only editable column, which matches SetValue ignoring every other
            // key.
            cis.Add(ci = new DataGridColumnInfo());
            ci.Type = typeof(bool);
            ci.Key = SelectedKey;
            ci.Caption = "";
            ci.Width = 24;
            ci.ReadOnly = false;

            cis.Add(ci = new DataGridColumnInfo());
            ci.Key = DisplayNameKey;
            ci.Caption = DIX.Text.Data.ApplicationGridCaption;
            ci.Width = 205;
            ci.ReadOnly = true;

            cis.Add(ci = new DataGridColumnInfo());
            ci.Key = InstalledVersionKey;
            ci.Caption = DIX.Text.Data.ApplicationInstalledVersionCaption;
            ci.Width = 120;
            ci.ReadOnly = true;

            cis.Add(ci = new DataGridColumnInfo());
            ci.Key = NewVersionKey;
            ci.Caption = DIX.Text.Data.ApplicationNewVersionCaption;
            ci.Width = 120;
            ci.ReadOnly = true;

            return cis;
        }

        object IDataCollectionItemAdapter.GetValue(DataGridColumnInfo ci)
        {
            switch (ci.Key)
            {
            case SelectedKey: return Selected;
            case DisplayNameKey: return ApplicationDisplayName;
            case InstalledVersionKey: return InstalledVersion == EmptyVersion ? "" : InstalledVersion.ToString();
            case NewVersionKey: return NewVersion.ToString();
            }
            return null;
        }

        void IDataCollectionItemAdapter.SetValue(DataGridColumnInfo ci, object value)
        {
            if (ci.Key != SelectedKey)
            {
                return;
            }
            // The grid must pass a bool here; a value of any other type makes the cast throw.
            Selected = (bool)value;
        }
    }
}

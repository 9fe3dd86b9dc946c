/*
 * Installs in two passes over a core-first copy of the selected applications. The first pass runs
 * every check before anything changes, so a failing dependency check or application leaves the
 * machine untouched and records its code and message in the InstallerData. The second pass creates
 * the install directory and, for each application that still checks Ok, marks it Installing in its
 * registry record, writes a DixApplicationInstallerInfo XML to the temp folder and runs the
 * application's own installer exe on it. Only a zero exit code leads to the full registry record
 * and the custom installer being notified; the first nonzero code ends the run and becomes the
 * installation status.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Deinstaller;
using TordeRio.Dix.InstallerApplication.Registry;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.Installer.Registry;
using TordeRio.TelveRix.Info;

namespace TordeRio.Dix.InstallerApplication.Installer
{
    /// <summary>
    /// Installs the selected applications, core application first: checks each, hands its own
    /// installer exe (named in its DixApplicationInfo.xml) a DixApplicationInstallerInfo XML, and
    /// writes the Installation record the deinstaller reads back. The opposite of DixDeinstaller.
    /// </summary>
    class DixInstaller
    {
        /// <summary>
        /// Holds the display name of the application whose installer is running, set just before
        /// each one starts; it stays empty until the second pass begins.
        /// </summary>
        public string CurrentApplicationDisplayName = "";

        /// <summary>
        /// Runs the application's installer with "-install &lt;info xml&gt;" and returns its exit code.
        /// </summary>
        private int CallApplicationInstallerExe(ExtendedApplicationInstallationInfo app, InstallerData data)
        {
            // The FileNotFoundException is not caught in this class, so it leaves Install without
            // a status being reported.
            string applicationInstallerExe = app.GetApplicationInstallerExePath();
            if (!File.Exists(applicationInstallerExe))
            {
                throw new FileNotFoundException("Application installer not found", applicationInstallerExe);
            }
            DixApplicationInstallerInfo applInstInfo = new DixApplicationInstallerInfo();
            applInstInfo.Text.SoftKeyEsc = DIX.Text.Forms.ButtonCancel;
            applInstInfo.Text.SoftKeyPrev = DIX.Text.Forms.ButtonPrevious;
            applInstInfo.Text.SoftKeyNext = DIX.Text.Forms.ButtonNext;
            applInstInfo.Text.InstallerCaption = DIX.Text.Forms.Caption;
            applInstInfo.Text.InstallerTopic = DIX.Text.Forms.InstallingApplication;

            applInstInfo.InstallerName = Globals.SpecialInstaller.Name;
            applInstInfo.ApplicationName = app.ApplicationName;
            applInstInfo.OriginalApplicationName = app.OriginalApplicationName;
            applInstInfo.ApplicationVersion = app.NewVersion.ToString(4);
            applInstInfo.InstalledApplicationVersion = app.InstalledVersion.ToString(4);
            applInstInfo.InstallationSourceDirectory = app.ApplicationSourceDirectory;
            applInstInfo.InstallationDestinationDirectory = app.GetApplicationInstallDirectory();
            applInstInfo.ApplicationDisplayName = app.ApplicationDisplayName;
            applInstInfo.TelveRixWindowHandle = data.TelveRixWindowHandleString;
            applInstInfo.InstallDeviceDrivers = data.InstallerInfo.UserInteractions.InstallDeviceDrivers;
            applInstInfo.InstallationType = DixInstallationType.Application;
            applInstInfo.MainFormVisible = data.InstallerVisible;

            // Every application uses the same file name in the temp folder, so the previous
            // application's file is deleted before the new one is written.
            string aiInfoFile = DixDeinstaller.GetInstallationTempDirectory() + "DixApplicationInstallerInfo.xml";
            if (File.Exists(aiInfoFile))
            {
                DixFile.Delete(aiInfoFile);
            }
            DixApplicationInstallerInfo.Serializer.ToXmlFile(applInstInfo, aiInfoFile);
            // The path is quoted so that a temp folder containing spaces still reaches the exe as
            // one argument, e.g. -install "C:\Temp dir\DixApplicationInstallerInfo.xml".
            string arguments = "-install \"" + aiInfoFile + '\"';
            Trace.WriteLine(applicationInstallerExe + ' ' + arguments, "ApplicationInstaller");

            Process process = new Process();
            process.EnableRaisingEvents = false;
            process.StartInfo.FileName = applicationInstallerExe;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.Arguments = arguments;
            // Starting in the installer's own folder lets relative paths inside that exe resolve
            // against its folder.
            process.StartInfo.WorkingDirectory = Path.GetDirectoryName(applicationInstallerExe);
            process.Start();
            // Blocks the calling thread until the installer exits; there is no timeout.
            process.WaitForExit();
            Trace.WriteLine(string.Format("Application Installer '{0}' finished, Status: {1}", applicationInstallerExe, process.ExitCode), "TelveRix");
            return process.ExitCode;
        }

        private int InstallApplication(ExtendedApplicationInstallationInfo app, InstallerData data)
        {
            // The record is marked Installing before the exe runs. On failure only the status
            // changes to InstallationFailed, and the version and other values keep what they held
            // before.
            ApplicationInstallationRegistry appReg = new ApplicationInstallationRegistry(app.ApplicationName);
            appReg.InstallationStatus = InstallationStatusValue.Installing;
            int status = CallApplicationInstallerExe(app, data);
            if (status != 0)
            {
                appReg.InstallationStatus = InstallationStatusValue.InstallationFailed;
                appReg.Close();
                return status;
            }
            // These values are written only after a zero exit code, and the status turns Installed
            // last, just before the key is closed.
            appReg.InstalledVersion = app.NewVersion;
            appReg.InstallationMethod = InstallationMethodValue.Standard;
            appReg.OriginalApplicationName = app.OriginalApplicationName;
            appReg.ApplicationDisplayName = app.ApplicationDisplayName;
            appReg.ApplicationDirectoryContainsVersionNumber = app.ApplicationDirectoryContainsVersionNumber;
            appReg.InstalledByInstallerVersion = Globals.TelveRixVersion;
            appReg.RequiredCoreVersion = app.RequiredCoreVersion;
            appReg.InstallationStatus = InstallationStatusValue.Installed;
            appReg.Close();
            Special.CustomInstaller.CustomInstallerContext.Current.ApplicationInstalled(app.ApplicationName, app.ApplicationDisplayName, app.NewVersion);
            return 0;
        }

        /// <summary>
        /// Core sorts before everything else, then names compare with the current culture, so with
        /// names Core, Beta and Alpha the order is Core, Alpha, Beta.
        /// </summary>
        int SortApplicationsCoreFirst(ExtendedApplicationInstallationInfo a1, ExtendedApplicationInstallationInfo a2)
        {
            if (a1.IsCoreApplication() != a2.IsCoreApplication())
            {
                return a1.IsCoreApplication() ? -1 : 1;
            }
            return a1.ApplicationName.CompareTo(a2.ApplicationName);
        }

        /// <summary>
        /// Checks the selection first (dependencies, then each application); the same version again
        /// is skipped. Stops at the first failing application; its code becomes the status.
        /// </summary>
        public void Install(InstallerData data)
        {
            // Runs before the per-application checks, so a missing or too old core is reported
            // with the core message instead of an application's own.
            TelveRixApplicationErrorCodes check = data.Applications.CheckApplicationDependencies();
            if (check != TelveRixApplicationErrorCodes.Ok)
            {
                data.ErrorMessage = DIX.Text.States.InstallationOfCoreApplicationIsNeeded;
                data.ReportError(check);
                return;
            }
            // FindAll returns a new list, so the sort below leaves the grid's order unchanged.
            List<ExtendedApplicationInstallationInfo> apps = data.Applications.FindAll(app => app.Selected);
            apps.Sort(SortApplicationsCoreFirst);
            foreach (ExtendedApplicationInstallationInfo app in apps)
            {
                // The TelveRix version is compared only when the application itself checks Ok and
                // has an ApplicationInfo; e.g. a required 3.2 against a running 3.1 gives
                // ERR_TELVERIX_VERSION.
                check = app.CheckInstallation(data.Applications.ReinstallAllowed, data.Applications.DowngradeAllowed);
                if (check == TelveRixApplicationErrorCodes.Ok && app.ApplicationInfo != null
                    && DixVersion.CreateVersionFromString(app.ApplicationInfo.RequiredTelveRixVersion) > Globals.TelveRixVersion)
                {
                    check = TelveRixApplicationErrorCodes.ERR_TELVERIX_VERSION;
                }
                // The same version already installed is only traced and skipped; it neither fails
                // the run nor reaches the installer.
                if (check == TelveRixApplicationErrorCodes.APPLICATION_VERSION_IS_ALREADY_INSTALLED)
                {
                    Trace.WriteLine(app.ApplicationName + ": " + DIX.Text.States.ApplicationIsAlreadyInstalled, "TelveRix");
                    continue;
                }
                if (check != TelveRixApplicationErrorCodes.Ok)
                {
                    data.ErrorMessage = app.ApplicationDisplayName + ": " + GetCheckMessage(check);
                    data.ReportError(check);
                    return;
                }
            }

            InstallerRegistry.CreateInstallDirectory();
            foreach (ExtendedApplicationInstallationInfo app in apps)
            {
                // After the first pass every application here checks Ok except the ones already
                // installed, so this check skips exactly those again.
                if (app.CheckInstallation(data.Applications.ReinstallAllowed, data.Applications.DowngradeAllowed) != TelveRixApplicationErrorCodes.Ok)
                {
                    continue;
                }
                CurrentApplicationDisplayName = app.ApplicationDisplayName;
                Trace.WriteLine("Installing: " + app.ApplicationName + " " + app.NewVersion, "TelveRix");
                int status = InstallApplication(app, data);
                // The special installer hears of every attempt, failed or not, before a failure
                // stops the loop.
                Globals.SpecialInstaller.AfterApplicationInstallation(app, status);
                if (status != 0)
                {
                    data.ErrorMessage = app.ApplicationDisplayName + ": " + DIX.Text.Installer.ApplicationInstallationError;
                    // The installer exe's own exit code becomes the installation status unchanged,
                    // not a TelveRix error code.
                    data.ReportError(status);
                    return;
                }
            }
        }

        /// <summary>
        /// Four codes have their own text; any other failing code, such as
        /// CORE_APPLICATION_NOT_INSTALLED, gets the general cannot-be-installed message.
        /// </summary>
        static string GetCheckMessage(TelveRixApplicationErrorCodes check)
        {
            switch (check)
            {
            case TelveRixApplicationErrorCodes.A_NEWER_APPLICATION_VERSION_IS_ALREADY_INSTALLED:
                return DIX.Text.States.ANewerVersionOfThisApplicationIsAlreadyInstalled;
            case TelveRixApplicationErrorCodes.APPLICATION_MUST_BE_INSTALLED_BEOFRE_SERVICE_PACK_IS_INSTALLED:
                return DIX.Text.States.InstallApplicationBeforeServicePack;
            case TelveRixApplicationErrorCodes.SERVICE_PACK_CANNOT_BE_APPLIED_TO_CURRENTLY_INSTALLED_APPLICATION:
                return DIX.Text.States.ServicePackCannotBeAppliedToCurrentlyInstalledApplication;
            case TelveRixApplicationErrorCodes.ERR_TELVERIX_VERSION:
                return DIX.Text.Installer.CannotInstallApplicationTelveRixIsTooOld;
            }
            return DIX.Text.States.ApplicationCannotBeInstalled;
        }
    }
}

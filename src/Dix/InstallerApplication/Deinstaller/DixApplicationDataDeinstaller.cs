/*
 * Removes installed application data for each selected entry in a list of applications. Deinstall
 * walks a copy of the list, records the display name of the entry being processed in a public
 * field, and hands each selected entry to DeinstallApplicationData. That method deletes the
 * application's data directory and then removes the registry records for the application's data.
 * An exception for one application is traced and the loop moves on to the next.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.Installer.Registry;

namespace TordeRio.Dix.InstallerApplication.Deinstaller
{
    internal class DixApplicationDataDeinstaller
    {
        // Methods
        public DixApplicationDataDeinstaller()
        {
        }

        public void Deinstall(List<ApplicationDeinstallInfo> appsOrg)
        {
            // Iterating a copy means that changes made to appsOrg while the loop runs cannot make
            // this enumerator throw.
            List<ApplicationDeinstallInfo> apps = new List<ApplicationDeinstallInfo>();
            apps.AddRange(appsOrg);
            foreach (ApplicationDeinstallInfo app in apps)
            {
                if (app.Selected)
                {
                    // Set before the work starts, so a reader of this public field sees the
                    // application currently being removed.
                    this.CurrentApplicationDisplayName = app.ApplicationDisplayName;
                    try
                    {
                        this.DeinstallApplicationData(app);
                    }
                    catch (Exception ex)
                    {
                        DixTrace.WriteException(ex, "DixDeinstaller");
                    }
                    // The one-second pause follows every selected application, whether its removal
                    // succeeded or threw.
                    Thread.Sleep(1000);
                }
            }
        }

        private void DeinstallApplicationData(ApplicationDeinstallInfo app)
        {
            Trace.WriteLine("Deinstall application data ApplicationName=" + app.ApplicationName + ", OriginalApplicationName=" + app.OriginalApplicationName, "DixDeinstaller");
            ApplicationDataInstallationRegistry registry = new ApplicationDataInstallationRegistry(app.ApplicationName);
            string dataDirectory = app.GetApplicationDataInstallDirectory();
            Trace.WriteLine("Deleting application data directory: " + dataDirectory, "DixDeinstaller");
            // The directory is deleted before the registry entries are removed. If the delete
            // throws, the registry is left as it was and the exception goes to Deinstall's catch.
            DixDirectory.Delete(dataDirectory);
            Trace.WriteLine("Removing DataInstaller Registry entries of application data: " + app.ApplicationName, "DixDeinstaller");
            registry.DeinstallApplicationData();
            // Close is reached only when both the delete and the registry removal return normally.
            registry.Close();
        }


        // Fields
        public string CurrentApplicationDisplayName = "";
    }
}

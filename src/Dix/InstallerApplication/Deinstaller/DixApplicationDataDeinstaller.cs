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
            List<ApplicationDeinstallInfo> list1 = new List<ApplicationDeinstallInfo>();
            list1.AddRange(appsOrg);
            foreach (ApplicationDeinstallInfo app in list1)
            {
                if (app.Selected)
                {
                    this.CurrentApplicationDisplayName = app.ApplicationDisplayName;
                    try
                    {
                        this.DeinstallApplicationData(app);
                    }
                    catch (Exception ex)
                    {
                        DixTrace.WriteException(ex, "DixDeinstaller");
                    }
                    Thread.Sleep(0x3e8);
                }
            }
            return;
        }

        private void DeinstallApplicationData(ApplicationDeinstallInfo app)
        {
            Trace.WriteLine(("Deinstall application data ApplicationName=" + app.ApplicationName) + ", OriginalApplicationName=" + app.OriginalApplicationName, "DixDeinstaller");
            ApplicationDataInstallationRegistry registry1 = new ApplicationDataInstallationRegistry(app.ApplicationName);
            string text1 = app.GetApplicationDataInstallDirectory();
            Trace.WriteLine("Deleting application data directory: " + text1, "DixDeinstaller");
            DixDirectory.Delete(text1);
            Trace.WriteLine("Removing DataInstaller Registry entries of application data: " + app.ApplicationName, "DixDeinstaller");
            registry1.DeinstallApplicationData();
            registry1.Close();
            return;
        }


        // Fields
        public string CurrentApplicationDisplayName = "";
    }
}

/*
 * Builds the list of installable applications from the installer info and answers whether any
 * displayed entry is selected. CollectApplications clears the collection and then walks every
 * application entry. It drops the entry named TelveRixApplication, any entry the
 * ApplicationChecker rejects, and any entry for another country when country filtering is on. Each
 * remaining entry is wrapped and kept only if its info is valid. UpdateDisplayedInstallations then
 * refreshes DisplayedInstallations, which AreThereAnyApplicationsToInstall scans.
 * ApplicationChecker decides each name with a CDS flag captured once at construction and the
 * caller's userSelectsApplications flag.
 */
using TordeRio.Dix.InstallerApplicationCommon;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Tools.Installer;
using System;
using System.Windows.Forms;
using Trace = System.Diagnostics.Trace;

namespace TordeRio.Dix.InstallerApplication.Data
{
    class ApplicationsData : ExtendedApplicationInstallationInfos
    {
        public ApplicationsData() : base(true)
        {
        }

        public ApplicationsData(bool checkApplicationDependencies) : base(checkApplicationDependencies)
        { 
        }

        /// <summary>
        /// Passes false for the user-selection flag, so ApplicationChecker rejects
        /// SoftwareMaintenance entries unless the system is Windows Embedded.
        /// </summary>
        public void CollectData(InstallerData data)
        {
            CollectApplications(data, false);
        }

        public bool AreThereAnyApplicationsToInstall()
        {
            // Returns true at the first selected displayed entry; an empty list yields false.
            foreach (ExtendedApplicationInstallationInfo app in DisplayedInstallations)
            {
                if (app.Selected)
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Sammelt alle Anwendungen, die Verfügbar sind.
        /// </summary>
        public void CollectApplications(InstallerData data, bool userSelectsApplications)
        {
            TelveRixInfo InstallerInfo = data.InstallerInfo;

            Trace.WriteLine("Collect Applications", "TelveRix");

            // Clearing first makes repeated calls rebuild the collection instead of appending to
            // it.
            this.Clear();

            ApplicationChecker checker = new ApplicationChecker(data, userSelectsApplications);

            foreach (TelveRixInfoApplication app in InstallerInfo.Applications)
            {
                // No TelveRixApplication in apps.
                if (app.ApplicationName == "TelveRixApplication")
                    continue;

                if (checker.isApplicationAllowed(app.ApplicationName) == false)
                    continue;

                // Entries marked "All" bypass the filter. For example, with country filtering on
                // and a selected country of "DE", an entry whose ReleaseCountry is "AT" is
                // skipped.
                if (InstallerInfo.UserInteractions.FilterApplicationsOnCountry && app.ReleaseCountry != "All")
                {
                    var selectedCountry = InstallerInfo.GetSelectedCountry();
                    if(app.ReleaseCountry != selectedCountry)
                    {
                        continue;
                    }
                }

                ExtendedApplicationInstallationInfo myApp = new ExtendedApplicationInstallationInfo(app, InstallerInfo);

                if (myApp != null)
                {
                    if (myApp.AppliationInfoValid == true)
                    {
                        this.Add(myApp);
                        Trace.WriteLine(app.ApplicationName + " : " + myApp.ApplicationSourceDirectory);
                    }
                }
            }

            // Runs after all Adds, so the displayed list reflects the finished collection.
            UpdateDisplayedInstallations();
        }
    }

    class ApplicationChecker
    {
        /// <summary>
        /// Captured once per checker, so every name check in one collection pass sees the same
        /// value.
        /// </summary>
        readonly bool isCDS = false;

        readonly bool userSelectsApplication = false;

        public ApplicationChecker(InstallerData data, bool userSelectsApplication)
        {
            this.isCDS = DixTools.IsCDS();

            this.userSelectsApplication = userSelectsApplication;

            Trace.WriteLine(string.Format("ApplicationChecker created: isCDS = {0} / user flags: {1}/{2}", this.isCDS, data.UserInteractive, userSelectsApplication));
        }

        /// <summary>
        /// The prefix checks are case-sensitive. Example: "SoftwareMaintenanceApplicationX" on a
        /// non-embedded system returns false when userSelectsApplication is false and true when it
        /// is set.
        /// </summary>
        public bool isApplicationAllowed(string applicationName)
        {
            if (applicationName.StartsWith("OMSpainApplication") && isCDS == false)
            {
                Trace.WriteLine("ApplicationChecker: check application: " + applicationName + " not allowed!");
                return false;
            }
            else if (applicationName.StartsWith("SoftwareMaintenanceApplication") && DixTools.IsWindowsEmbedded() == false && userSelectsApplication == false)
            {
                Trace.WriteLine("ApplicationChecker: check application: " + applicationName + " not allowed!");
                return false;
            }
            else
            {
                Trace.WriteLine("ApplicationChecker: check application: " + applicationName + " allowed!");
                return true;
            }
        }
    }
}

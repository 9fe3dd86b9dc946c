using System;
using System.Collections.Generic;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Tools;
using TordeRio.Dix.Interfaces.Application;
using TordeRio.Dix.Tools.DataGrid;
using TordeRio.Dix.Tools.Installer.Registry;

namespace TordeRio.Dix.InstallerApplication.Data
{
    /// <summary>
    /// The installable applications of the installation source, which are also the grid rows. With
    /// dependency checking on, the core application follows the applications that need a newer core
    /// than the installed one.
    /// </summary>
    class ExtendedApplicationInstallationInfos : List<ExtendedApplicationInstallationInfo>, IDataCollectionEditEvents<ExtendedApplicationInstallationInfo>
    {
        public IDataCollectionAdapter CollectionAdapter;
        public bool ReinstallAllowed = false;
        public bool DowngradeAllowed = false;

        private readonly bool checkApplicationDependencies;

        public ExtendedApplicationInstallationInfos(bool checkApplicationDependencies)
        {
            this.checkApplicationDependencies = checkApplicationDependencies;
            CollectionAdapter = new DataListAdapter<ExtendedApplicationInstallationInfo>(this);
            CollectionAdapter.ColumnInfos = ExtendedApplicationInstallationInfo.GetColumnInfo();
        }

        int SortInstallations(ExtendedApplicationInstallationInfo a1, ExtendedApplicationInstallationInfo a2)
        {
            if (a1.IsCoreApplication() != a2.IsCoreApplication())
            {
                return a1.IsCoreApplication() ? -1 : 1;
            }
            return a1.ApplicationDisplayName.CompareTo(a2.ApplicationDisplayName);
        }

        /// <summary>
        /// The grid shows the list itself, in display order.
        /// </summary>
        public List<ExtendedApplicationInstallationInfo> DisplayedInstallations
        {
            get { return this; }
        }

        public void UpdateDisplayedInstallations()
        {
            Sort(SortInstallations);
        }

        public ExtendedApplicationInstallationInfo GetCoreApplication()
        {
            return Find(app => app.IsCoreApplication());
        }

        /// <summary>
        /// Takes the selection of the TelveRixInfo; entries that cannot be installed stay unselected.
        /// </summary>
        public void UpdateApplicationSelectionFromTelveRixInfoApplication()
        {
            foreach (ExtendedApplicationInstallationInfo app in this)
            {
                app.Selected = app.TelveRixInfoApplication.Selected && app.CheckInstallation(ReinstallAllowed, DowngradeAllowed) == TelveRixApplicationErrorCodes.Ok;
            }
            foreach (ExtendedApplicationInstallationInfo app in this)
            {
                if (app.Selected)
                {
                    SelectCoreIfNeeded(app);
                }
            }
        }

        /// <summary>
        /// True when the core version that would be on the machine after the install (the selected
        /// one, else the installed one) is too old for the application.
        /// </summary>
        bool NeedsNewerCore(ExtendedApplicationInstallationInfo app, ExtendedApplicationInstallationInfo core, bool coreSelected)
        {
            if (app.IsCoreApplication() || app.RequiredCoreVersion == new Version(0, 0, 0, 0))
            {
                return false;
            }
            Version coreVersion = (core != null && coreSelected) ? core.NewVersion : (core != null ? core.InstalledVersion : InstalledCoreVersion());
            return coreVersion < app.RequiredCoreVersion;
        }

        static Version InstalledCoreVersion()
        {
            ApplicationInstallationRegistry coreReg = new ApplicationInstallationRegistry(DixApplicationNames.CoreApplication);
            Version v = coreReg.IsApplicationInstalled() ? coreReg.InstalledVersion : new Version(0, 0, 0, 0);
            coreReg.Close();
            return v;
        }

        /// <summary>
        /// Selects the core application when the given one needs a newer core; true if it did.
        /// </summary>
        bool SelectCoreIfNeeded(ExtendedApplicationInstallationInfo app)
        {
            ExtendedApplicationInstallationInfo core = GetCoreApplication();
            if (checkApplicationDependencies && core != null && !core.Selected && NeedsNewerCore(app, core, false))
            {
                core.Selected = true;
                return true;
            }
            return false;
        }

        bool IsCoreNeededBySelectedApplication()
        {
            ExtendedApplicationInstallationInfo core = GetCoreApplication();
            return Exists(app => app.Selected && NeedsNewerCore(app, core, false));
        }

        /// <summary>
        /// Ok, or why the selected applications cannot be installed together: a selected application
        /// needs a core version that is neither installed nor selected.
        /// </summary>
        public TelveRixApplicationErrorCodes CheckApplicationDependencies()
        {
            if (!checkApplicationDependencies)
            {
                return TelveRixApplicationErrorCodes.Ok;
            }
            ExtendedApplicationInstallationInfo core = GetCoreApplication();
            bool coreSelected = core != null && core.Selected;
            foreach (ExtendedApplicationInstallationInfo app in this)
            {
                if (app.Selected && NeedsNewerCore(app, core, coreSelected))
                {
                    Version installedCore = core != null ? core.InstalledVersion : InstalledCoreVersion();
                    return installedCore == new Version(0, 0, 0, 0)
                        ? TelveRixApplicationErrorCodes.CORE_APPLICATION_NOT_INSTALLED
                        : TelveRixApplicationErrorCodes.A_NEWER_COREAPPLICATION_VERSION_MUST_BE_INSTALLED;
                }
            }
            return TelveRixApplicationErrorCodes.Ok;
        }

        // ------------------- grid support --------------------------------------------------------
        bool IDataCollectionEditEvents<ExtendedApplicationInstallationInfo>.CanEditValue(ExtendedApplicationInstallationInfo app, DataGridColumnInfo col)
        {
            return true;
        }

        bool IDataCollectionEditEvents<ExtendedApplicationInstallationInfo>.IsValueEditable(ExtendedApplicationInstallationInfo app, DataGridColumnInfo col)
        {
            return true;
        }

        /// <summary>
        /// Checking an application that cannot be installed unchecks it again with a hint; checking
        /// one that needs a newer core checks the core; the core cannot be unchecked while a checked
        /// application needs it. True when the grid has to be redrawn.
        /// </summary>
        bool IDataCollectionEditEvents<ExtendedApplicationInstallationInfo>.ValueChanged(ExtendedApplicationInstallationInfo app, DataGridColumnInfo col)
        {
            if (app.Selected)
            {
                TelveRixApplicationErrorCodes check = app.CheckInstallation(ReinstallAllowed, DowngradeAllowed);
                if (check == TelveRixApplicationErrorCodes.Ok)
                {
                    return SelectCoreIfNeeded(app);
                }
                app.Selected = false;
                TelveRixMessageBox.Show(check == TelveRixApplicationErrorCodes.APPLICATION_VERSION_IS_ALREADY_INSTALLED
                    ? DIX.Text.Data.TheSelectedApplicationIsAlreadyInstalled
                    : DIX.Text.Data.IllegalApplicationVersion, DIX.Text.Data.HintCaption);
                return true;
            }
            if (app.IsCoreApplication() && checkApplicationDependencies && IsCoreNeededBySelectedApplication())
            {
                app.Selected = true;
                TelveRixMessageBox.Show(DIX.Text.Data.YouCannotDelectThisApplicationOtherApplicationsNeedIt, DIX.Text.Data.HintCaption);
                return true;
            }
            return false;
        }
    }
}

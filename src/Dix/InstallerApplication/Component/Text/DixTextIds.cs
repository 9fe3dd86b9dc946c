/*
 * Supplies the store keys themselves as plain strings, arranged in a tree shaped like the text
 * accessor tree. DixTextIdTelveRixApplication groups Data, Forms, Installer, License, Special and
 * States; DixTextIdTelveRixApplicationRoot adds None and System;
 * DixTextIdTelveRixApplicationNamedRoot puts that root under the name TelveRixApplication. Each
 * group getter returns a fixed literal of the form TelveRixApplication.<group>.<name> and never
 * touches Text.Store, so ids can be read before any text is loaded. An id becomes text when passed
 * to the indexer of DixTextTelveRixApplicationRoot, and Contains on that root tests it first. Both
 * roots here are created lazily by their StaticInstance getters.
 */
namespace TordeRio.Dix.InstallerApplication.Component.Text
{
    #region Special

    /// <summary>
    /// Keys for the Data group. Each getter returns TelveRixApplication.Data. followed by its own
    /// name; for example, HintCaption gives TelveRixApplication.Data.HintCaption.
    /// </summary>
    class DixTextIdTelveRixApplicationData
    {
        internal string ApplicationGridCaption
        {
            get
            {
                return "TelveRixApplication.Data.ApplicationGridCaption";
            }
        }
        /// <summary>
        /// ApplicationInstalledVersionCaption and ApplicationNewVersionCaption are separate keys,
        /// so showing both captions needs both entries in the store.
        /// </summary>
        internal string ApplicationInstalledVersionCaption
        {
            get
            {
                return "TelveRixApplication.Data.ApplicationInstalledVersionCaption";
            }
        }
        internal string ApplicationNewVersionCaption
        {
            get
            {
                return "TelveRixApplication.Data.ApplicationNewVersionCaption";
            }
        }
        internal string HintCaption
        {
            get
            {
                return "TelveRixApplication.Data.HintCaption";
            }
        }
        /// <summary>
        /// IllegalApplicationVersion is a key like the others here. Any text it carries comes only
        /// from the store entry, not from this class.
        /// </summary>
        internal string IllegalApplicationVersion
        {
            get
            {
                return "TelveRixApplication.Data.IllegalApplicationVersion";
            }
        }
        internal string TheSelectedApplicationIsAlreadyInstalled
        {
            get
            {
                return "TelveRixApplication.Data.TheSelectedApplicationIsAlreadyInstalled";
            }
        }
        /// <summary>
        /// The key repeats the property name exactly,
        /// YouCannotDelectThisApplicationOtherApplicationsNeedIt, so a store entry spelled any
        /// other way is not reached through this id.
        /// </summary>
        internal string YouCannotDelectThisApplicationOtherApplicationsNeedIt
        {
            get
            {
                return "TelveRixApplication.Data.YouCannotDelectThisApplicationOtherApplicationsNeedIt";
            }
        }
    }

    /// <summary>
    /// Keys for the Forms group, such as button labels and page titles. Every key is
    /// TelveRixApplication.Forms. plus the property name.
    /// </summary>
    class DixTextIdTelveRixApplicationForms
    {
        internal string AcceptLicenseAgreement
        {
            get
            {
                return "TelveRixApplication.Forms.AcceptLicenseAgreement";
            }
        }
        internal string Autostart
        {
            get
            {
                return "TelveRixApplication.Forms.Autostart";
            }
        }
        internal string AutostartDixManagerOnWindowsStart
        {
            get
            {
                return "TelveRixApplication.Forms.AutostartDixManagerOnWindowsStart";
            }
        }
        /// <summary>
        /// ButtonCancel, ButtonNext and ButtonPrevious are three separate keys, so relabelling one
        /// button means changing one store entry and nothing in this class.
        /// </summary>
        internal string ButtonCancel
        {
            get
            {
                return "TelveRixApplication.Forms.ButtonCancel";
            }
        }
        internal string ButtonNext
        {
            get
            {
                return "TelveRixApplication.Forms.ButtonNext";
            }
        }
        internal string ButtonPrevious
        {
            get
            {
                return "TelveRixApplication.Forms.ButtonPrevious";
            }
        }
        /// <summary>
        /// Caption here is TelveRixApplication.Forms.Caption. Captions in other groups use other
        /// keys, so the group a caller picks decides the entry.
        /// </summary>
        internal string Caption
        {
            get
            {
                return "TelveRixApplication.Forms.Caption";
            }
        }
        internal string DeinstallingApplication
        {
            get
            {
                return "TelveRixApplication.Forms.DeinstallingApplication";
            }
        }
        internal string InstallingApplication
        {
            get
            {
                return "TelveRixApplication.Forms.InstallingApplication";
            }
        }
        /// <summary>
        /// InstallingData in Forms and InstallingDataCaption in States are different keys in
        /// different groups, even though the names overlap.
        /// </summary>
        internal string InstallingData
        {
            get
            {
                return "TelveRixApplication.Forms.InstallingData";
            }
        }
        /// <summary>
        /// SelectApplicationsToDeinstall and SelectApplicationsToInstall differ in one word and
        /// name two different entries.
        /// </summary>
        internal string SelectApplicationsToDeinstall
        {
            get
            {
                return "TelveRixApplication.Forms.SelectApplicationsToDeinstall";
            }
        }
        internal string SelectApplicationsToInstall
        {
            get
            {
                return "TelveRixApplication.Forms.SelectApplicationsToInstall";
            }
        }
    }

    /// <summary>
    /// Keys for the Installer group. As in the other groups, the prefix is
    /// TelveRixApplication.Installer. and the last segment is the property name.
    /// </summary>
    class DixTextIdTelveRixApplicationInstaller
    {
        internal string ApplicationInstallationError
        {
            get
            {
                return "TelveRixApplication.Installer.ApplicationInstallationError";
            }
        }
        /// <summary>
        /// CannotInstallApplicationTelveRixIsTooOld is unrelated by key to
        /// States.ANewerTelveRixVersionIsNeeded. The two are separate store entries even if callers
        /// use them for similar cases.
        /// </summary>
        internal string CannotInstallApplicationTelveRixIsTooOld
        {
            get
            {
                return "TelveRixApplication.Installer.CannotInstallApplicationTelveRixIsTooOld";
            }
        }
        /// <summary>
        /// Shares its last segment with States.ErrorCaption but has a different full key,
        /// TelveRixApplication.Installer.ErrorCaption, so the two can carry different texts.
        /// </summary>
        internal string ErrorCaption
        {
            get
            {
                return "TelveRixApplication.Installer.ErrorCaption";
            }
        }
        internal string LinkChangeDixInstallation
        {
            get
            {
                return "TelveRixApplication.Installer.LinkChangeDixInstallation";
            }
        }
    }

    /// <summary>
    /// License group with a single key. The States group's Licenses and LicenseAgreementCaption are
    /// separate keys under TelveRixApplication.States.
    /// </summary>
    class DixTextIdTelveRixApplicationLicense
    {
        internal string LicenseAgreement
        {
            get
            {
                return "TelveRixApplication.License.LicenseAgreement";
            }
        }
    }

    /// <summary>
    /// Key strings for the Special group. Each string equals the one used by the getter of the same
    /// name in DixTextTelveRixApplicationSpecial, so either class can reach the same entry.
    /// </summary>
    class DixTextIdTelveRixApplicationSpecial
    {
        /// <summary>
        /// Worked example: ApplicationData returns TelveRixApplication.Special.ApplicationData.
        /// Passing that string to DixTextTelveRixApplicationRoot.StaticInstance's indexer returns
        /// the same text as DixTextTelveRixApplicationSpecial.ApplicationData.
        /// </summary>
        internal string ApplicationData
        {
            get
            {
                return "TelveRixApplication.Special.ApplicationData";
            }
        }
        internal string ContinueWithImport
        {
            get
            {
                return "TelveRixApplication.Special.ContinueWithImport";
            }
        }
        internal string DataSuccessfullyImported
        {
            get
            {
                return "TelveRixApplication.Special.DataSuccessfullyImported";
            }
        }
        internal string DataSuccessfullyInstalled
        {
            get
            {
                return "TelveRixApplication.Special.DataSuccessfullyInstalled";
            }
        }
        internal string DeinstallApplicationData
        {
            get
            {
                return "TelveRixApplication.Special.DeinstallApplicationData";
            }
        }
        internal string NoDataImported
        {
            get
            {
                return "TelveRixApplication.Special.NoDataImported";
            }
        }
        /// <summary>
        /// Last Special key. A key added here also needs a matching getter in
        /// DixTextTelveRixApplicationSpecial and an entry in the store.
        /// </summary>
        internal string WillBeDeletedAndOverwritten
        {
            get
            {
                return "TelveRixApplication.Special.WillBeDeletedAndOverwritten";
            }
        }
    }

    /// <summary>
    /// Key strings for the States group, kept in the same order and with the same names as
    /// DixTextTelveRixApplicationStates. Any member added to or removed from one class has to
    /// be added to or removed from the other as well.
    /// </summary>
    class DixTextIdTelveRixApplicationStates
    {
        /// <summary>
        /// Each States key is TelveRixApplication.States. plus the unchanged property name, so
        /// AdministrativeRightsCaption yields
        /// TelveRixApplication.States.AdministrativeRightsCaption.
        /// </summary>
        internal string AdministrativeRightsCaption
        {
            get
            {
                return "TelveRixApplication.States.AdministrativeRightsCaption";
            }
        }
        internal string ANewerTelveRixVersionIsNeeded
        {
            get
            {
                return "TelveRixApplication.States.ANewerTelveRixVersionIsNeeded";
            }
        }
        internal string ANewerVersionOfThisApplicationIsAlreadyInstalled
        {
            get
            {
                return "TelveRixApplication.States.ANewerVersionOfThisApplicationIsAlreadyInstalled";
            }
        }
        internal string ApplicationCannotBeInstalled
        {
            get
            {
                return "TelveRixApplication.States.ApplicationCannotBeInstalled";
            }
        }
        internal string ApplicationCheckCaption
        {
            get
            {
                return "TelveRixApplication.States.ApplicationCheckCaption";
            }
        }
        internal string ApplicationIsAlreadyInstalled
        {
            get
            {
                return "TelveRixApplication.States.ApplicationIsAlreadyInstalled";
            }
        }
        internal string ApplicationsDataWillBeInstalled
        {
            get
            {
                return "TelveRixApplication.States.ApplicationsDataWillBeInstalled";
            }
        }
        internal string ApplicationWillBeInstalled
        {
            get
            {
                return "TelveRixApplication.States.ApplicationWillBeInstalled";
            }
        }
        internal string BeforeInstallingVehicleDataInstallApplication
        {
            get
            {
                return "TelveRixApplication.States.BeforeInstallingVehicleDataInstallApplication";
            }
        }
        internal string CaptionSelectAdditionalParameters
        {
            get
            {
                return "TelveRixApplication.States.CaptionSelectAdditionalParameters";
            }
        }
        internal string CheckTelveRixVersionCaption
        {
            get
            {
                return "TelveRixApplication.States.CheckTelveRixVersionCaption";
            }
        }
        /// <summary>
        /// CheckInstallerLocksCaption and CheckInstallerLocksMessage are a pair of keys. Looking up
        /// one does not bring in the other.
        /// </summary>
        internal string CheckInstallerLocksCaption
        {
            get
            {
                return "TelveRixApplication.States.CheckInstallerLocksCaption";
            }
        }
        internal string CheckInstallerLocksMessage
        {
            get
            {
                return "TelveRixApplication.States.CheckInstallerLocksMessage";
            }
        }
        internal string CheckSQLServerInstalledCaption
        {
            get
            {
                return "TelveRixApplication.States.CheckSQLServerInstalledCaption";
            }
        }
        internal string CheckWindowsInstallerVersion
        {
            get
            {
                return "TelveRixApplication.States.CheckWindowsInstallerVersion";
            }
        }
        internal string CheckWindowsInstallerVersionCaption
        {
            get
            {
                return "TelveRixApplication.States.CheckWindowsInstallerVersionCaption";
            }
        }
        internal string CloseDixApplicationsCaption
        {
            get
            {
                return "TelveRixApplication.States.CloseDixApplicationsCaption";
            }
        }
        /// <summary>
        /// ContinueInstallation and ContinueInstallationCaption are independent keys; the Caption
        /// suffix belongs to the key string itself.
        /// </summary>
        internal string ContinueInstallation
        {
            get
            {
                return "TelveRixApplication.States.ContinueInstallation";
            }
        }
        internal string ContinueInstallationCaption
        {
            get
            {
                return "TelveRixApplication.States.ContinueInstallationCaption";
            }
        }
        internal string ConvertSettings
        {
            get
            {
                return "TelveRixApplication.States.ConvertSettings";
            }
        }
        internal string DeinstallationFinished
        {
            get
            {
                return "TelveRixApplication.States.DeinstallationFinished";
            }
        }
        internal string DeinstallationOfApplicationInProgress
        {
            get
            {
                return "TelveRixApplication.States.DeinstallationOfApplicationInProgress";
            }
        }
        internal string DeinstallDixApplicationsCaption
        {
            get
            {
                return "TelveRixApplication.States.DeinstallDixApplicationsCaption";
            }
        }
        internal string DeleteOldFiles
        {
            get
            {
                return "TelveRixApplication.States.DeleteOldFiles";
            }
        }
        /// <summary>
        /// TelveRixApplication.States.ErrorCaption, which is distinct from the Installer group's
        /// ErrorCaption key.
        /// </summary>
        internal string ErrorCaption
        {
            get
            {
                return "TelveRixApplication.States.ErrorCaption";
            }
        }
        internal string ErrorSQLServerNotInstalled
        {
            get
            {
                return "TelveRixApplication.States.ErrorSQLServerNotInstalled";
            }
        }
        /// <summary>
        /// TelveRixApplication.States.Hint, which is distinct from
        /// TelveRixApplication.Data.HintCaption.
        /// </summary>
        internal string Hint
        {
            get
            {
                return "TelveRixApplication.States.Hint";
            }
        }
        internal string InstallApplicationBeforeServicePack
        {
            get
            {
                return "TelveRixApplication.States.InstallApplicationBeforeServicePack";
            }
        }
        internal string InstallationChangeSelection
        {
            get
            {
                return "TelveRixApplication.States.InstallationChangeSelection";
            }
        }
        internal string InstallationContent
        {
            get
            {
                return "TelveRixApplication.States.InstallationContent";
            }
        }
        internal string InstallationFinished
        {
            get
            {
                return "TelveRixApplication.States.InstallationFinished";
            }
        }
        internal string InstallationOfApplicationDataInProgress
        {
            get
            {
                return "TelveRixApplication.States.InstallationOfApplicationDataInProgress";
            }
        }
        internal string InstallationOfApplicationInProgress
        {
            get
            {
                return "TelveRixApplication.States.InstallationOfApplicationInProgress";
            }
        }
        internal string InstallationOfCoreApplicationIsNeeded
        {
            get
            {
                return "TelveRixApplication.States.InstallationOfCoreApplicationIsNeeded";
            }
        }
        internal string InstallationSourceHasError
        {
            get
            {
                return "TelveRixApplication.States.InstallationSourceHasError";
            }
        }
        internal string InstallDixApplications
        {
            get
            {
                return "TelveRixApplication.States.InstallDixApplications";
            }
        }
        /// <summary>
        /// InstallingDataCaption lives under States, while InstallingData lives under Forms. Their
        /// keys differ in both group and last segment.
        /// </summary>
        internal string InstallingDataCaption
        {
            get
            {
                return "TelveRixApplication.States.InstallingDataCaption";
            }
        }
        internal string InstallingDixApplications
        {
            get
            {
                return "TelveRixApplication.States.InstallingDixApplications";
            }
        }
        internal string InstallingSQLServer
        {
            get
            {
                return "TelveRixApplication.States.InstallingSQLServer";
            }
        }
        internal string IsNotInstalled
        {
            get
            {
                return "TelveRixApplication.States.IsNotInstalled";
            }
        }
        internal string LicenseAgreementCaption
        {
            get
            {
                return "TelveRixApplication.States.LicenseAgreementCaption";
            }
        }
        internal string Licenses
        {
            get
            {
                return "TelveRixApplication.States.Licenses";
            }
        }
        internal string NoDixApplicationsInstalled
        {
            get
            {
                return "TelveRixApplication.States.NoDixApplicationsInstalled";
            }
        }
        internal string PleaseCloseAllRunningDixApplications
        {
            get
            {
                return "TelveRixApplication.States.PleaseCloseAllRunningDixApplications";
            }
        }
        internal string PleaseSelectYourLanguage
        {
            get
            {
                return "TelveRixApplication.States.PleaseSelectYourLanguage";
            }
        }
        internal string PrepareSQLServerCaption
        {
            get
            {
                return "TelveRixApplication.States.PrepareSQLServerCaption";
            }
        }
        internal string PrepareSQLServerError
        {
            get
            {
                return "TelveRixApplication.States.PrepareSQLServerError";
            }
        }
        internal string RebootRequiredCaption
        {
            get
            {
                return "TelveRixApplication.States.RebootRequiredCaption";
            }
        }
        /// <summary>
        /// RebootRequiredLine1 to Line3 are three keys. A caller that wants all three lines needs
        /// three ids and three lookups.
        /// </summary>
        internal string RebootRequiredLine1
        {
            get
            {
                return "TelveRixApplication.States.RebootRequiredLine1";
            }
        }
        internal string RebootRequiredLine2
        {
            get
            {
                return "TelveRixApplication.States.RebootRequiredLine2";
            }
        }
        internal string RebootRequiredLine3
        {
            get
            {
                return "TelveRixApplication.States.RebootRequiredLine3";
            }
        }
        internal string SearchOldDixVersions
        {
            get
            {
                return "TelveRixApplication.States.SearchOldDixVersions";
            }
        }
        internal string SelectDixCountry
        {
            get
            {
                return "TelveRixApplication.States.SelectDixCountry";
            }
        }
        internal string SelectDixCountryCaption
        {
            get
            {
                return "TelveRixApplication.States.SelectDixCountryCaption";
            }
        }
        internal string SelectInstallationChanges
        {
            get
            {
                return "TelveRixApplication.States.SelectInstallationChanges";
            }
        }
        internal string SelectInstallationChangesChangeAutostart
        {
            get
            {
                return "TelveRixApplication.States.SelectInstallationChangesChangeAutostart";
            }
        }
        internal string SelectInstallationChangesDeinstallApplications
        {
            get
            {
                return "TelveRixApplication.States.SelectInstallationChangesDeinstallApplications";
            }
        }
        internal string SelectInstallationSource
        {
            get
            {
                return "TelveRixApplication.States.SelectInstallationSource";
            }
        }
        internal string ServicePackCannotBeAppliedToCurrentlyInstalledApplication
        {
            get
            {
                return "TelveRixApplication.States.ServicePackCannotBeAppliedToCurrentlyInstalledApplication";
            }
        }
        internal string SplitCombinedFilesCaption
        {
            get
            {
                return "TelveRixApplication.States.SplitCombinedFilesCaption";
            }
        }
        internal string SplitCombinedFilesMessage
        {
            get
            {
                return "TelveRixApplication.States.SplitCombinedFilesMessage";
            }
        }
        /// <summary>
        /// Returns the key ending in SQLBrowserNotInstaller, spelled as the property is. It must
        /// stay identical to the string in the matching text getter, or the two classes stop
        /// pairing.
        /// </summary>
        internal string SQLBrowserNotInstaller
        {
            get
            {
                return "TelveRixApplication.States.SQLBrowserNotInstaller";
            }
        }
        internal string SQLBrowserNotRunning
        {
            get
            {
                return "TelveRixApplication.States.SQLBrowserNotRunning";
            }
        }
        internal string SQLServerInstallationError
        {
            get
            {
                return "TelveRixApplication.States.SQLServerInstallationError";
            }
        }
        internal string SQLServerInstallationInProgress
        {
            get
            {
                return "TelveRixApplication.States.SQLServerInstallationInProgress";
            }
        }
        internal string SQLServerStartError
        {
            get
            {
                return "TelveRixApplication.States.SQLServerStartError";
            }
        }
        internal string SQLServerStopError
        {
            get
            {
                return "TelveRixApplication.States.SQLServerStopError";
            }
        }
        internal string SQLServerUninstallationInProgress
        {
            get
            {
                return "TelveRixApplication.States.SQLServerUninstallationInProgress";
            }
        }
        internal string TheLoggedInUserDoesNotHaveAdministrativeRights
        {
            get
            {
                return "TelveRixApplication.States.TheLoggedInUserDoesNotHaveAdministrativeRights";
            }
        }
        internal string UninstallOldDixVersion
        {
            get
            {
                return "TelveRixApplication.States.UninstallOldDixVersion";
            }
        }
        /// <summary>
        /// Last States key, matching the last getter of DixTextTelveRixApplicationStates. Members
        /// added here go in the same place there.
        /// </summary>
        internal string UninstallSQLServerCaption
        {
            get
            {
                return "TelveRixApplication.States.UninstallSQLServerCaption";
            }
        }
    }
    #endregion

    #region Application

    /// <summary>
    /// Groups the six key sections the same way DixTextTelveRixApplication groups the text
    /// sections, so a path such as States.Hint reads alike in both trees.
    /// </summary>
    class DixTextIdTelveRixApplication
    {
        /// <summary>
        /// Field initializers create the six key groups each time a DixTextIdTelveRixApplication or
        /// a derived root is built. Each instance gets its own set, though the groups carry nothing
        /// but constant getters.
        /// </summary>
        internal DixTextIdTelveRixApplicationData Data = new DixTextIdTelveRixApplicationData();
        internal DixTextIdTelveRixApplicationForms Forms = new DixTextIdTelveRixApplicationForms();
        internal DixTextIdTelveRixApplicationInstaller Installer = new DixTextIdTelveRixApplicationInstaller();
        internal DixTextIdTelveRixApplicationLicense License = new DixTextIdTelveRixApplicationLicense();
        internal DixTextIdTelveRixApplicationSpecial Special = new DixTextIdTelveRixApplicationSpecial();
        /// <summary>
        /// These fields are not readonly, so a group on one instance can be replaced without
        /// affecting another instance.
        /// </summary>
        internal DixTextIdTelveRixApplicationStates States = new DixTextIdTelveRixApplicationStates();
    }
    #endregion

    #region Root level
    /// <summary>
    /// Root-level key outside the six TelveRixApplication groups.
    /// </summary>
    class DixTextIdTelveRixApplicationSystem
    {
        /// <summary>
        /// Holds the key Dix.System.Empty, not an empty string, and is a plain field rather than a
        /// getter. Its prefix lies outside every TelveRixApplication group. Passed to the text
        /// root's indexer, it is looked up in Text.Store, whereas the text root's System.Empty is a
        /// literal with no lookup.
        /// </summary>
        public string Empty = "Dix.System.Empty";
    }

    /// <summary>
    /// Adds None and System to the six inherited groups. It has no indexer or Contains, because it
    /// only hands out keys; the text root resolves them.
    /// </summary>
    class DixTextIdTelveRixApplicationRoot : DixTextIdTelveRixApplication
    {
        /// <summary>
        /// Null until StaticInstance is first read; it is assigned nowhere else.
        /// </summary>
        static DixTextIdTelveRixApplicationRoot m_This;
        public static DixTextIdTelveRixApplicationRoot StaticInstance
        {
            get
            {
                // The first read builds the root with its groups and System. Every later read
                // returns that object.
                if (m_This == null)
                {
                    m_This = new DixTextIdTelveRixApplicationRoot();
                }
                return m_This;
            }
        }
        
        /// <summary>
        /// Returns an empty string on every read rather than one of the group keys.
        /// </summary>
        public string None
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Created by its field initializer during construction, together with the inherited group
        /// fields.
        /// </summary>
        public DixTextIdTelveRixApplicationSystem System = new DixTextIdTelveRixApplicationSystem();
    }

    /// <summary>
    /// Places the key root under the name TelveRixApplication, matching
    /// DixTextTelveRixApplicationNamedRoot, so that a text path and its id path are written the
    /// same way.
    /// </summary>
    class DixTextIdTelveRixApplicationNamedRoot
    {
        /// <summary>
        /// Assigned only inside StaticInstance.
        /// </summary>
        static DixTextIdTelveRixApplicationNamedRoot m_This;
        public static DixTextIdTelveRixApplicationNamedRoot StaticInstance
        {
            get
            {
                if (m_This == null)
                {
                    // On the first read, this builds the named root and, through its field
                    // initializer, a new DixTextIdTelveRixApplicationRoot.
                    m_This = new DixTextIdTelveRixApplicationNamedRoot();
                }
                return m_This;
            }
        }
        /// <summary>
        /// A separate object from DixTextIdTelveRixApplicationRoot.StaticInstance. Both return the
        /// same key strings, so the choice between them changes only object identity.
        /// </summary>
        public DixTextIdTelveRixApplicationRoot TelveRixApplication = new DixTextIdTelveRixApplicationRoot();
    }
    #endregion
}

/*
 * Gives the installer's user-facing texts as a tree of C# properties whose path mirrors the dotted
 * store key, so the path TelveRixApplication.States.Hint ends in a read of
 * Text.Store["TelveRixApplication.States.Hint"]. DixTextTelveRixApplication holds one accessor
 * object per text group. DixTextTelveRixApplicationRoot adds raw key lookup, Contains, and the XSL
 * and dictionary exports, all forwarded to the store. DixTextTelveRixApplicationNamedRoot puts a
 * root under the name TelveRixApplication. Each root is built on the first read of its
 * StaticInstance, and that same object is returned afterwards. Apart from those objects nothing is
 * held here: every text is fetched from the store at the moment it is read.
 */
namespace TordeRio.Dix.InstallerApplication.Component.Text
{
    /// <summary>
    /// Text accessors for the Special group. Each getter looks its key up in Text.Store on every
    /// read, so the value follows whatever language the store currently holds; nothing is cached
    /// here. Each key must match the one in DixTextIdTelveRixApplicationSpecial exactly,
    /// because a rename on one side alone breaks the pairing of the two classes.
    /// </summary>
    internal class DixTextTelveRixApplicationSpecial
    {
        /// <summary>
        /// Worked example: this getter reads TelveRixApplication.Special.ApplicationData, the exact
        /// string that DixTextIdTelveRixApplicationSpecial.ApplicationData returns. So passing that
        /// id to the root indexer gives the same text as reading this property.
        /// </summary>
        internal string ApplicationData
        {
            get
            {
                return Text.Store["TelveRixApplication.Special.ApplicationData"];
            }
        }

        internal string ContinueWithImport
        {
            get
            {
                return Text.Store["TelveRixApplication.Special.ContinueWithImport"];
            }
        }

        /// <summary>
        /// DataSuccessfullyImported and DataSuccessfullyInstalled differ only in their last key
        /// segment and read two separate store entries. Picking one or the other changes which
        /// message appears, not how it is fetched.
        /// </summary>
        internal string DataSuccessfullyImported
        {
            get
            {
                return Text.Store["TelveRixApplication.Special.DataSuccessfullyImported"];
            }
        }

        internal string DataSuccessfullyInstalled
        {
            get
            {
                return Text.Store["TelveRixApplication.Special.DataSuccessfullyInstalled"];
            }
        }

        internal string DeinstallApplicationData
        {
            get
            {
                return Text.Store["TelveRixApplication.Special.DeinstallApplicationData"];
            }
        }

        /// <summary>
        /// NoDataImported has its own key and is not derived from DataSuccessfullyImported, so the
        /// store needs both entries before both outcomes can show text.
        /// </summary>
        internal string NoDataImported
        {
            get
            {
                return Text.Store["TelveRixApplication.Special.NoDataImported"];
            }
        }

        /// <summary>
        /// Last getter of the Special group. A getter added after it needs the
        /// TelveRixApplication.Special. prefix in its key, or the lookup reaches an entry outside
        /// this group.
        /// </summary>
        internal string WillBeDeletedAndOverwritten
        {
            get
            {
                return Text.Store["TelveRixApplication.Special.WillBeDeletedAndOverwritten"];
            }
        }
    }

    /// <summary>
    /// Text accessors for the States group: captions, progress messages and errors shown across the
    /// wizard. The member list mirrors DixTextIdTelveRixApplicationStates one to one, and
    /// adding a text means adding the key to both classes and to the store.
    /// </summary>
    internal class DixTextTelveRixApplicationStates
    {
        /// <summary>
        /// Each States key is TelveRixApplication.States. followed by the property name unchanged.
        /// For example, AdministrativeRightsCaption reads
        /// TelveRixApplication.States.AdministrativeRightsCaption.
        /// </summary>
        internal string AdministrativeRightsCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.AdministrativeRightsCaption"];
            }
        }

        internal string ANewerTelveRixVersionIsNeeded
        {
            get
            {
                return Text.Store["TelveRixApplication.States.ANewerTelveRixVersionIsNeeded"];
            }
        }

        internal string ANewerVersionOfThisApplicationIsAlreadyInstalled
        {
            get
            {
                return Text.Store["TelveRixApplication.States.ANewerVersionOfThisApplicationIsAlreadyInstalled"];
            }
        }

        internal string ApplicationCannotBeInstalled
        {
            get
            {
                return Text.Store["TelveRixApplication.States.ApplicationCannotBeInstalled"];
            }
        }

        internal string ApplicationCheckCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.ApplicationCheckCaption"];
            }
        }

        internal string ApplicationIsAlreadyInstalled
        {
            get
            {
                return Text.Store["TelveRixApplication.States.ApplicationIsAlreadyInstalled"];
            }
        }

        internal string ApplicationsDataWillBeInstalled
        {
            get
            {
                return Text.Store["TelveRixApplication.States.ApplicationsDataWillBeInstalled"];
            }
        }

        internal string ApplicationWillBeInstalled
        {
            get
            {
                return Text.Store["TelveRixApplication.States.ApplicationWillBeInstalled"];
            }
        }

        internal string BeforeInstallingVehicleDataInstallApplication
        {
            get
            {
                return Text.Store["TelveRixApplication.States.BeforeInstallingVehicleDataInstallApplication"];
            }
        }

        internal string CaptionSelectAdditionalParameters
        {
            get
            {
                return Text.Store["TelveRixApplication.States.CaptionSelectAdditionalParameters"];
            }
        }

        internal string CheckTelveRixVersionCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.CheckTelveRixVersionCaption"];
            }
        }

        /// <summary>
        /// The caption and the message for this check are two keys, CheckInstallerLocksCaption and
        /// CheckInstallerLocksMessage. A dialog that shows both makes two separate store reads.
        /// </summary>
        internal string CheckInstallerLocksCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.CheckInstallerLocksCaption"];
            }
        }

        internal string CheckInstallerLocksMessage
        {
            get
            {
                return Text.Store["TelveRixApplication.States.CheckInstallerLocksMessage"];
            }
        }

        internal string CheckSQLServerInstalledCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.CheckSQLServerInstalledCaption"];
            }
        }

        /// <summary>
        /// CheckWindowsInstallerVersion and CheckWindowsInstallerVersionCaption are distinct
        /// entries. The Caption suffix is part of the stored key; this class does not append it.
        /// </summary>
        internal string CheckWindowsInstallerVersion
        {
            get
            {
                return Text.Store["TelveRixApplication.States.CheckWindowsInstallerVersion"];
            }
        }

        internal string CheckWindowsInstallerVersionCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.CheckWindowsInstallerVersionCaption"];
            }
        }

        internal string CloseDixApplicationsCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.CloseDixApplicationsCaption"];
            }
        }

        /// <summary>
        /// ContinueInstallation and ContinueInstallationCaption follow the same pattern of two
        /// independent keys for one prompt.
        /// </summary>
        internal string ContinueInstallation
        {
            get
            {
                return Text.Store["TelveRixApplication.States.ContinueInstallation"];
            }
        }

        internal string ContinueInstallationCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.ContinueInstallationCaption"];
            }
        }

        internal string ConvertSettings
        {
            get
            {
                return Text.Store["TelveRixApplication.States.ConvertSettings"];
            }
        }

        internal string DeinstallationFinished
        {
            get
            {
                return Text.Store["TelveRixApplication.States.DeinstallationFinished"];
            }
        }

        internal string DeinstallationOfApplicationInProgress
        {
            get
            {
                return Text.Store["TelveRixApplication.States.DeinstallationOfApplicationInProgress"];
            }
        }

        internal string DeinstallDixApplicationsCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.DeinstallDixApplicationsCaption"];
            }
        }

        internal string DeleteOldFiles
        {
            get
            {
                return Text.Store["TelveRixApplication.States.DeleteOldFiles"];
            }
        }

        /// <summary>
        /// This key is TelveRixApplication.States.ErrorCaption. The Installer group keeps its own
        /// ErrorCaption under TelveRixApplication.Installer.ErrorCaption, so the group a caller
        /// goes through decides which text appears.
        /// </summary>
        internal string ErrorCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.ErrorCaption"];
            }
        }

        internal string ErrorSQLServerNotInstalled
        {
            get
            {
                return Text.Store["TelveRixApplication.States.ErrorSQLServerNotInstalled"];
            }
        }

        /// <summary>
        /// Hint reads TelveRixApplication.States.Hint, which is not the same entry as the Data
        /// group's HintCaption key.
        /// </summary>
        internal string Hint
        {
            get
            {
                return Text.Store["TelveRixApplication.States.Hint"];
            }
        }

        internal string InstallApplicationBeforeServicePack
        {
            get
            {
                return Text.Store["TelveRixApplication.States.InstallApplicationBeforeServicePack"];
            }
        }

        internal string InstallationChangeSelection
        {
            get
            {
                return Text.Store["TelveRixApplication.States.InstallationChangeSelection"];
            }
        }

        internal string InstallationContent
        {
            get
            {
                return Text.Store["TelveRixApplication.States.InstallationContent"];
            }
        }

        internal string InstallationFinished
        {
            get
            {
                return Text.Store["TelveRixApplication.States.InstallationFinished"];
            }
        }

        internal string InstallationOfApplicationDataInProgress
        {
            get
            {
                return Text.Store["TelveRixApplication.States.InstallationOfApplicationDataInProgress"];
            }
        }

        internal string InstallationOfApplicationInProgress
        {
            get
            {
                return Text.Store["TelveRixApplication.States.InstallationOfApplicationInProgress"];
            }
        }

        internal string InstallationOfCoreApplicationIsNeeded
        {
            get
            {
                return Text.Store["TelveRixApplication.States.InstallationOfCoreApplicationIsNeeded"];
            }
        }

        internal string InstallationSourceHasError
        {
            get
            {
                return Text.Store["TelveRixApplication.States.InstallationSourceHasError"];
            }
        }

        internal string InstallDixApplications
        {
            get
            {
                return Text.Store["TelveRixApplication.States.InstallDixApplications"];
            }
        }

        internal string InstallingDataCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.InstallingDataCaption"];
            }
        }

        internal string InstallingDixApplications
        {
            get
            {
                return Text.Store["TelveRixApplication.States.InstallingDixApplications"];
            }
        }

        internal string InstallingSQLServer
        {
            get
            {
                return Text.Store["TelveRixApplication.States.InstallingSQLServer"];
            }
        }

        internal string IsNotInstalled
        {
            get
            {
                return Text.Store["TelveRixApplication.States.IsNotInstalled"];
            }
        }

        internal string LicenseAgreementCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.LicenseAgreementCaption"];
            }
        }

        /// <summary>
        /// Licenses sits in the States group and differs in its middle key segment from anything
        /// reached through the License field of DixTextTelveRixApplication.
        /// </summary>
        internal string Licenses
        {
            get
            {
                return Text.Store["TelveRixApplication.States.Licenses"];
            }
        }

        internal string NoDixApplicationsInstalled
        {
            get
            {
                return Text.Store["TelveRixApplication.States.NoDixApplicationsInstalled"];
            }
        }

        internal string PleaseCloseAllRunningDixApplications
        {
            get
            {
                return Text.Store["TelveRixApplication.States.PleaseCloseAllRunningDixApplications"];
            }
        }

        internal string PleaseSelectYourLanguage
        {
            get
            {
                return Text.Store["TelveRixApplication.States.PleaseSelectYourLanguage"];
            }
        }

        internal string PrepareSQLServerCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.PrepareSQLServerCaption"];
            }
        }

        internal string PrepareSQLServerError
        {
            get
            {
                return Text.Store["TelveRixApplication.States.PrepareSQLServerError"];
            }
        }

        internal string RebootRequiredCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.RebootRequiredCaption"];
            }
        }

        /// <summary>
        /// RebootRequiredLine1, Line2 and Line3 are three keys, each read on its own. Nothing here
        /// joins them, so a caller that shows the whole notice has to read all three and combine
        /// them.
        /// </summary>
        internal string RebootRequiredLine1
        {
            get
            {
                return Text.Store["TelveRixApplication.States.RebootRequiredLine1"];
            }
        }

        internal string RebootRequiredLine2
        {
            get
            {
                return Text.Store["TelveRixApplication.States.RebootRequiredLine2"];
            }
        }

        internal string RebootRequiredLine3
        {
            get
            {
                return Text.Store["TelveRixApplication.States.RebootRequiredLine3"];
            }
        }

        internal string SearchOldDixVersions
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SearchOldDixVersions"];
            }
        }

        /// <summary>
        /// SelectDixCountry and SelectDixCountryCaption are separate entries, like the other
        /// caption-and-text pairs in this group.
        /// </summary>
        internal string SelectDixCountry
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SelectDixCountry"];
            }
        }

        internal string SelectDixCountryCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SelectDixCountryCaption"];
            }
        }

        internal string SelectInstallationChanges
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SelectInstallationChanges"];
            }
        }

        internal string SelectInstallationChangesChangeAutostart
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SelectInstallationChangesChangeAutostart"];
            }
        }

        internal string SelectInstallationChangesDeinstallApplications
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SelectInstallationChangesDeinstallApplications"];
            }
        }

        internal string SelectInstallationSource
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SelectInstallationSource"];
            }
        }

        internal string ServicePackCannotBeAppliedToCurrentlyInstalledApplication
        {
            get
            {
                return Text.Store["TelveRixApplication.States.ServicePackCannotBeAppliedToCurrentlyInstalledApplication"];
            }
        }

        /// <summary>
        /// SplitCombinedFilesCaption and SplitCombinedFilesMessage form another caption and message
        /// pair, read with two independent lookups.
        /// </summary>
        internal string SplitCombinedFilesCaption
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SplitCombinedFilesCaption"];
            }
        }

        internal string SplitCombinedFilesMessage
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SplitCombinedFilesMessage"];
            }
        }

        /// <summary>
        /// The key ends in SQLBrowserNotInstaller, spelled the same way as the property. Renaming
        /// the property leaves the key unchanged, while editing the key string alone points this
        /// getter at a different store entry.
        /// </summary>
        internal string SQLBrowserNotInstaller
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SQLBrowserNotInstaller"];
            }
        }

        internal string SQLBrowserNotRunning
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SQLBrowserNotRunning"];
            }
        }

        internal string SQLServerInstallationError
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SQLServerInstallationError"];
            }
        }

        internal string SQLServerInstallationInProgress
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SQLServerInstallationInProgress"];
            }
        }

        internal string SQLServerStartError
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SQLServerStartError"];
            }
        }

        internal string SQLServerStopError
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SQLServerStopError"];
            }
        }

        internal string SQLServerUninstallationInProgress
        {
            get
            {
                return Text.Store["TelveRixApplication.States.SQLServerUninstallationInProgress"];
            }
        }

        internal string TheLoggedInUserDoesNotHaveAdministrativeRights
        {
            get
            {
                return Text.Store["TelveRixApplication.States.TheLoggedInUserDoesNotHaveAdministrativeRights"];
            }
        }

        internal string UninstallOldDixVersion
        {
            get
            {
                return Text.Store["TelveRixApplication.States.UninstallOldDixVersion"];
            }
        }

        internal string UninstallSQLServerCaption
        {
            get
            {
                // Last States getter. Its counterpart is the last member of
                // DixTextIdTelveRixApplicationStates, so a text appended here belongs at the end
                // of that class too, which keeps the two lists in step.
                return Text.Store["TelveRixApplication.States.UninstallSQLServerCaption"];
            }
        }
    }

    /// <summary>
    /// Groups the text accessors. A path such as States.Hint runs from this object to the group
    /// object, then to the store lookup inside that group's getter.
    /// </summary>
    internal class DixTextTelveRixApplication
    {
        /// <summary>
        /// Field initializers create the group objects whenever a DixTextTelveRixApplication or a
        /// derived root is constructed. Each root instance therefore owns its own six group
        /// objects, which hold no state of their own.
        /// </summary>
        internal DixTextTelveRixApplicationData Data = new DixTextTelveRixApplicationData();
        internal DixTextTelveRixApplicationForms Forms = new DixTextTelveRixApplicationForms();
        internal DixTextTelveRixApplicationInstaller Installer = new DixTextTelveRixApplicationInstaller();
        internal DixTextTelveRixApplicationLicense License = new DixTextTelveRixApplicationLicense();
        internal DixTextTelveRixApplicationSpecial Special = new DixTextTelveRixApplicationSpecial();
        /// <summary>
        /// These fields are not readonly, so code with internal access can replace a group object
        /// on one instance without touching the same group on another instance.
        /// </summary>
        internal DixTextTelveRixApplicationStates States = new DixTextTelveRixApplicationStates();
    }

    /// <summary>
    /// Root-level texts that are not looked up in the store.
    /// </summary>
    internal class DixTextTelveRixApplicationSystem
    {
        /// <summary>
        /// A literal empty string rather than a store lookup, so it stays empty in every language.
        /// The key-side DixTextIdTelveRixApplicationSystem.Empty holds the key string
        /// Dix.System.Empty instead, so the two members named Empty return different kinds of
        /// value.
        /// </summary>
        public string Empty = "";
    }

    /// <summary>
    /// Adds raw key access and the store exports on top of the six groups it inherits, plus the
    /// None and System members.
    /// </summary>
    internal class DixTextTelveRixApplicationRoot : DixTextTelveRixApplication
    {
        /// <summary>
        /// Assigned only inside StaticInstance, so it stays null until that property is first read.
        /// </summary>
        static DixTextTelveRixApplicationRoot m_This;
        public static DixTextTelveRixApplicationRoot StaticInstance
        {
            get
            {
                // The first read constructs the root, and with it the six groups and System. Every
                // later read returns that same object.
                if (m_This == null)
                {
                    m_This = new DixTextTelveRixApplicationRoot();
                }
                return m_This;
            }
        }
        
        /// <summary>
        /// Returns an empty string on every read without consulting Text.Store.
        /// </summary>
        public string None
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// Raw key lookup for keys known only at run time, such as ids taken from
        /// DixTextIdTelveRixApplicationRoot. What an unknown key yields depends on Text.Store;
        /// use Contains first when a missing key must be told apart from a real text.
        /// </summary>
        public string this[string ids]
        {
            get
            {
                return Text.Store[ids];
            }
        }

        /// <summary>
        /// Passes the key unchanged to Text.Store.Contains, so the answer reflects the store's
        /// contents at the moment of the call.
        /// </summary>
        public bool Contains(string ids)
        {
            return Text.Store.Contains(ids);
        }

        #region Dix extended method
        /// <summary>
        /// Forwards the file name, the single text class and the recurse flag to the store as
        /// given. No checks are added here.
        /// </summary>
        public void WriteXslTextIncludeFile(string xslFileName, string textClass, bool recurse)
        {
            Text.Store.WriteXslTextIncludeFile(xslFileName, textClass, recurse);
        }
        /// <summary>
        /// Same as the single-class overload, but passes the list of text classes through. The list
        /// object itself goes to the store, with no copy made here.
        /// </summary>
        public void WriteXslTextIncludeFile(string xslFileName, System.Collections.Generic.List<string> textClasses, bool recurse)
        {
            Text.Store.WriteXslTextIncludeFile(xslFileName, textClasses, recurse);
        }
        /// <summary>
        /// Returns whatever dictionary the store builds for the text class, with recurse passed
        /// through unchanged.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> GetTextsOfTextClass(string textclass, bool recurse)
        {
            return Text.Store.GetTextsOfTextClass(textclass, recurse);
        }
        #endregion

        /// <summary>
        /// Declared after the methods, but its field initializer still runs during construction, so
        /// System is set before StaticInstance returns the object.
        /// </summary>
        public DixTextTelveRixApplicationSystem System = new DixTextTelveRixApplicationSystem();
    }

    /// <summary>
    /// Places the root under the name TelveRixApplication so that call sites read like the
    /// dotted key path. Its TelveRixApplication field is a separate instance from
    /// DixTextTelveRixApplicationRoot.StaticInstance, but both forward to the same store.
    /// </summary>
    internal class DixTextTelveRixApplicationNamedRoot
    {
        /// <summary>
        /// Assigned only inside StaticInstance.
        /// </summary>
        static DixTextTelveRixApplicationNamedRoot m_This;
        public static DixTextTelveRixApplicationNamedRoot StaticInstance
        {
            get
            {
                // The first read creates the named root and, through its field initializer, a new
                // DixTextTelveRixApplicationRoot of its own.
                if (m_This == null)
                {
                    m_This = new DixTextTelveRixApplicationNamedRoot();
                }
                return m_This;
            }
        }
        /// <summary>
        /// Built by this field initializer, not taken from
        /// DixTextTelveRixApplicationRoot.StaticInstance. The two roots compare unequal by
        /// reference, yet any text read through either comes from the same store.
        /// </summary>
        public DixTextTelveRixApplicationRoot TelveRixApplication = new DixTextTelveRixApplicationRoot();
    }
}

/*
 * Numeric result codes of the installer application, stored as uint. Ok is 0, one member takes an
 * external base value, and the rest count upward from a fixed starting number in declaration
 * order, grouped by the check or installer step that reports them.
 */
namespace TordeRio.Dix.InstallerApplication.Component.Errors
{
    enum TelveRixApplicationErrorCodes : uint
    {
        Ok = 0,

        /// <summary>
        /// Takes its value from TelveRixApplicationComponentDescription.ErrorBase; the numbering of
        /// the members below does not depend on it, because the next member has an explicit value.
        /// </summary>
        ERR_CD_SETUP_BASE = TelveRixApplicationComponentDescription.ErrorBase,

        /// <summary>
        /// Each later member without an explicit value is one greater than the one before it, so
        /// ERR_NO_ADMIN_RIGHTS is 268529695 and ERR_INSTALLER_IS_LOCKED is 268529696; inserting or
        /// reordering a member shifts every code after it.
        /// </summary>
        ERR_TELVERIX_VERSION = 268529694,
        ERR_NO_ADMIN_RIGHTS,
        ERR_INSTALLER_IS_LOCKED,
        ERR_REQUIREMENTS_BEFORE_INSTALL_APPLICATIONS_MISSING,
        ERR_NO_DIX_SQL_SERVER_INSTALLED,
        ERR_WRONG_WINDOWS_INSTALLER,
        ERR_DIX_APPLICATIONS_RUNNING,
        ERR_EXCEPTION,
        ERR_USER_ABORTED,
        ERR_DIX_LICENSE_NOT_AGREED,

        ERR_CORE_APPLICATION_NOT_INSTALLED,
        ERR_REGISTER_APPLICATION_EXTENSION_DLLFILE_MISSING,
        ERR_UNREGISTER_APPLICATION_EXTENSION_DLLFILE_MISSING,
        ApplicationExtensionDllNotFound,
        CouldNotCreateApplicationExtensionObject,
        ApplicationExtensionDoesNotImplementIApplicationExtension,
        CouldNotRegisterApplicationExtension,
        CouldNotUnregisterApplicationExtension,
        ApplicationExtensionApplicationIsNotValid,
        ApplicationExtensionDllNameInvalid,
        ApplicationExtensionDoesNotSupportIApplicationExtension,
        ExtendedApplicationNameNotSupported,

        ERR_SQL_BROWSER_NOT_INSTALLED,
        ERR_SQL_BROWSER_NOT_RUNNING,
        ERR_SQL_SERVER_VERSION_OLD,

        /// <summary>
        /// Distinct from ERR_CORE_APPLICATION_NOT_INSTALLED above; the two names carry different
        /// numbers.
        /// </summary>
        CORE_APPLICATION_NOT_INSTALLED,
        APPLICATION_MUST_BE_INSTALLED_BEOFRE_SERVICE_PACK_IS_INSTALLED,
        APPLICATION_VERSION_IS_ALREADY_INSTALLED,
        A_NEWER_APPLICATION_VERSION_IS_ALREADY_INSTALLED,
        SERVICE_PACK_CANNOT_BE_APPLIED_TO_CURRENTLY_INSTALLED_APPLICATION,
        A_NEWER_COREAPPLICATION_VERSION_MUST_BE_INSTALLED,

        ERR_Prepare_SQLServer,

        /// <summary>
        /// CustomInstallerContext sets this when -installationfolder or -loggingfolder is given
        /// with an empty value.
        /// </summary>
        InstallerOptionValueMissing,
        CustomMeasureTreeInstallerMissingApplicationName,
        CustomMeasureTreeInstallerApplicationNameIsEmpty,
        CustomMeasureTreeInstallerDataSourceDirectoryDoesNotExist,
        CustomMeasureTreeInstallerErrorOpeningRegistryKey,
        CustomMeasureTreeInstallerErrorOpeningInstallationRegistryKey,

        LeakageTestDataInstallerMissingApplicationName,
        LeakageTestDataInstallerApplicationNameIsEmpty,
        LeakageTestDataInstallerDataSourceDirectoryDoesNotExist,
        LeakageTestDataInstallerErrorOpeningRegistryKey,
        LeakageTestDataInstallerErrorOpeningInstallationRegistryKey,

        MyMeasureDataInstallerMissingApplicationName,
        MyMeasureDataInstallerApplicationNameIsEmpty,
        MyMeasureDataInstallerDataSourceDirectoryDoesNotExist,
        MyMeasureDataInstallerXmlInfoFileDoesNotExist,
        MyMeasureDataInstallerXmlRootInvalid,
        MyMeasureDataInstallerNoSubFolderTag,
        MyMeasureDataInstallerUserQueryNo,

        MissingDixinstFile,
        TelveRixApplicationAlreadyRunning,

        ApplicationDataInstallerMissingApplicationName,
        ApplicationDataInstallerApplicationNameIsEmpty,
        ApplicationDataInstallerDataSourceDirectoryDoesNotExist,
        ApplicationDataInstallerMissingDataVersion,

        RedistributableInstallationContentFileNotFound,
        RedistributableInstallationContentRootNodeNotFound,
        RedistributableInstallationContentCommandNodeNotFound,
        RedistributableInstallationCommandPathDoesNotExist,
        RedistributableInstallationException,

        /// <summary>
        /// ReadParameterXml returns these for its checks: an empty path, invalid characters or a
        /// missing file, an XML parse failure, any other load exception, a wrong root element and
        /// an unknown option element.
        /// </summary>
        CommandLineParameterXmlPathIsEmpty,
        CommandLineParameterXmlPathIsInvalid,
        CommandLineParameterXmlException,
        CommandLineParameterXmlInvalid,
        CommandLineParameterXmlInvalidRootElement,
        CommandLineParameterXmlInvalidOption,

        /// <summary>
        /// PrepareInstallation returns this when creating the missing installation folder throws.
        /// </summary>
        CustomInstallationFolderCreationFailed,
        MultipleMsiInstallationsFound

    }
}

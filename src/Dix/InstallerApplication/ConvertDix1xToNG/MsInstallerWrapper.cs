/*
 * Declares Windows Installer functions from msi.dll for platform invoke, with enums for the
 * library's error codes, install levels and states, UI levels and logging flags. MsiSetInternalUI
 * and MsiEnableLog change how later installer calls in the process show UI and write logs, so they
 * come before MsiConfigureProduct to affect it. MsiEnumProducts walks product codes by index.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.InstallerApplication.ConvertDix1xToNG
{
  internal class MsInstallerWrapper
  {
    /// <summary>
    /// Resolved by the loader as msi.dll; with CharSet.Auto the string functions bind to their
    /// Unicode exports on current Windows.
    /// </summary>
    private const string MSI_LIB = "msi";

    #region "Diverse APIs..."
    /// <summary>
    /// Sets a product, given by its product code, to installState at the given level; Absent
    /// removes the product.
    /// </summary>
    [DllImport(MSI_LIB, CharSet = CharSet.Auto)]
    public static extern MsiError MsiConfigureProduct(string product,
    MsiInstallLevel level, MsiInstallState installState);
    [DllImport(MSI_LIB, CharSet = CharSet.Auto)]
    public static extern MsiError MsiEnableLog(MsiInstallLogMode logMode,
       string logFile, MsiLogAttribute logAttributes);
    [DllImport(MSI_LIB, CharSet = CharSet.Auto)]
    public static extern MsiInstallUILevel MsiSetInternalUI
                                  (MsiInstallUILevel level, IntPtr parentWindow);
    /// <summary>
    /// Takes no strings, so no CharSet is needed; the result is the number of handles that were
    /// still open.
    /// </summary>
    [DllImport("msi")]
    public static extern uint MsiCloseAllHandles();

    /// <summary>
    /// Fill product from index 0 upward until the result is NoMoreItems; the StringBuilder must
    /// already have room for a braced GUID plus terminator.
    /// </summary>
    [DllImport(MSI_LIB, CharSet = CharSet.Auto)]
    public static extern MsiError MsiEnumProducts(uint index,
       System.Text.StringBuilder product);
    #endregion
    #region "Enums..."
    internal enum MsiError : uint
    {
      /// <summary>
      /// NoError and Success are both zero, so either name matches a successful call.
      /// </summary>
      NoError,
      Success = 0,
      InvalidHandle = 6,
      AccessDenied = 5,
      BadPathName = 161,
      FileNotFound = 2,
      InvalidParameter = 87,
      NotEnoughMemory = 8,
      InvalidData = 13,
      OutOfMemory = 14,
      DiskFull = 112,
      Directory = 267,
      OpenFailed = 110,
      AppHelpBlock = 1259,
      DatatypeMismatch = 1629,
      InvalidDataType = 1804,
      FunctionNotCalled = 1626,
      CreateFailed = 1631,
      CallNotImplemented = 120,
      InstallServiceFailure = 1601,
      InstallUserExit = 1602,
      InstallFailure = 1603,
      InstallSuspend = 1604,
      UnknownProduct = 1605,
      UnknownFeature = 1606,
      UnknownComponent = 1607,
      UnknownProperty = 1608,
      InvalidHandleState = 1609,
      BadConfiguration = 1610,
      IndexAbsent = 1611,
      InstallSourceAbsent = 1612,
      InstallPackageVersion = 1613,
      ProductUninstalled = 1614,
      BadQuerySyntax = 1615,
      InvalidField = 1616,
      /// <summary>
      /// An HRESULT rather than a Win32 code; it fits because the underlying type is uint.
      /// </summary>
      E_Fail = 0x80004005,
      NoData = 232,
      SucessRebootRequired = 3010,
      MoreData = 234,
      NoMoreItems = 259,
      FileInvalid = 1006,
      BadUserName = 2202,
      InstallAlreadyRunning = 1618,
      InstallPackageOpenFailed = 1619,
      InstallPackageInvalid = 1620,
      InstallUIFailure = 1621,
      InstallLogFailure = 1622,
      InstallLanguageUnsupported = 1623,
      InstallTransformFailure = 1624,
      InstallPackageRejected = 1625,
      FunctionFailed = 1627,
      InvalidTable = 1628,
      UnsupportedType = 1630,
      InstallTempUnwritable = 1632,
      InstallPlatformUnsupported = 1633,
      InstallNotUsed = 1634,
      PatchPackageOpenFailed = 1635,
      PatchPackageInvalid = 1636,
      PatchPackageUnsupported = 1637,
      ProductVersion = 1638,
      InvalidCommandLine = 1639,
      InstallRemoteDisallowed = 1640,
      SuccessRebootInitiated = 1641,
      PatchTargetNotFound = 1642,
      InstallTransformRejected = 1643,
      InstallRemoteProhibited = 1644,
    }
    internal enum MsiInstallLevel
    {
      Default,
      Minimum = 1,
      Maximum = UInt16.MaxValue,
    }
    /// <summary>
    /// Where a name also appears in MsiInstallMessage, its bit index is that message code shifted
    /// right by 24: Progress is 0x0A000000, so 1 &lt;&lt; 10; CommonData is 0x0B000000, so 1
    /// &lt;&lt; 11. PropertyDump, Verbose and ExtraDebug reuse the bits of Progress, Initialize and
    /// Terminate.
    /// </summary>
    [System.Flags]
    internal enum MsiInstallLogMode : uint
    {
      None = 0,
      FatalExit = (1 << 0),
      Error = (1 << 1),
      Warning = (1 << 2),
      User = (1 << 3),
      Info = (1 << 4),
      ResolveSource = (1 << 6),
      OutOfDiskSpace = (1 << 7),
      ActionStart = (1 << 8),
      ActionData = (1 << 9),
      CommonData = (1 << 11),
      PropertyDump = (1 << 10),
      Verbose = (1 << 12),
      ExtraDebug = (1 << 13),
      Progress = (1 << 10),
      Initialize = (1 << 12),
      Terminate = (1 << 13),
      ShowDialog = (1 << 14),
      /// <summary>
      /// Adds up to 0x4F0F, or 20239: bits 0 to 3, 8 to 11 and 14.
      /// </summary>
      ExternalUI = FatalExit | Error | Warning | User |
        ActionStart | ActionData | Progress | CommonData |
        ShowDialog
    }
    internal enum MsiInstallMessage : long
    {
      FatalExit = 0x00000000L,
      Error = 0x01000000L,
      Warning = 0x02000000L,
      User = 0x03000000L,
      Info = 0x04000000L,
      FilesInUse = 0x05000000L,
      ResolveSource = 0x06000000L,
      OutOfDiskSpace = 0x07000000L,
      ActionStart = 0x08000000L,
      ActionData = 0x09000000L,
      Progress = 0x0A000000L,
      CommonData = 0x0B000000L,
      Initialize = 0x0C000000L,
      Terminate = 0x0D000000L,
      ShowDialog = 0x0E000000L,
    }
    internal enum MsiInstallState
    {
      NotUsed = -7,  // component disabled
      BadConfig = -6,  // configuration data corrupt
      Incomplete = -5,  // installation suspended or in progress
      SourceAbsent = -4,  // run from source, source is unavailable
      MoreData = -3,  // return buffer overflow
      InvalidArg = -2,  // invalid function argument
      Unknown = -1,  // unrecognized product or feature
      Broken = 0,  // broken
      Advertised = 1,  // advertised feature
      Removed = 1,  // component being removed (action state, not settable)
      Absent = 2,  // uninstalled (or action state absent but clients remain)
      Local = 3,  // installed on local drive
      Source = 4,  // run from source, CD or net
      Default = 5,  // use default, local or source
    }
    internal enum MsiInstallUILevel
    {
      NoChange = 0,  // UI level is unchanged
      Default = 1,  // default UI is used
      None = 2,  // completely silent installation
      Basic = 3,  // simple progress and error handling
      Reduced = 4,  // authored UI, wizard dialogs suppressed
      Full = 5,  // authored UI with wizards, progress, errors

      // to be combined with the UI levels above
      EndDialog = 0x80,
      /// <summary>
      /// The modifiers occupy bits above the base levels 0 to 5, so for example Basic with
      /// ProgressOnly gives 0x43.
      /// </summary>
      ProgressOnly = 0x40,
      HideCancel = 0x20,
      SourceResOnly = 0x100
    }
    internal enum MsiLogAttribute
    {
      /// <summary>
      /// Values can be ORed, 3 meaning append and flush each line.
      /// </summary>
      Append = 1,
      FlushEachLine = 2,
    }
    #endregion
  }
}

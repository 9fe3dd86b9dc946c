/*
 * Loads and caches the installer lock data from an XML file under the data root. When the file is
 * missing, or its lock version is older than the built-in one, the file is created or replaced
 * with built-in defaults. Both public checks read through Locks, so the first check triggers the
 * file access, and the cached object serves every later call in the process.
 */
using System;
using Path = System.IO.Path;
using File = System.IO.File;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication.InstallerLocks
{
  class TelveRixLockManager
  {
    private static string installerLocksFile = "";

    /// <summary>
    /// Built once and cached. DixDataRoot is joined without a separator, so it must end with one;
    /// the result is DixDataRoot + "TelveRix\TelveRixLocks.xml".
    /// </summary>
    static string InstallerLocksFile
    {
      get
      {
        if ( installerLocksFile.Length > 0 )
          return installerLocksFile;

        string dixDataRoot = DixDirectories.DixDataRoot;
        string telveRixDirectory = "TelveRix";
        char dirSeparator = Path.DirectorySeparatorChar;
        installerLocksFile = dixDataRoot + telveRixDirectory + dirSeparator +
                             TelveRixLocks.TelveRixLocksFileName;
        return installerLocksFile;
      }
    }

    static TelveRixLocks CreateCurrentInstallerLocks()
    {
      return new TelveRixLocks()
               {
                 InstallerLockVersion = "1.0.0.0",
                 RequiredInstallerVersion = "0.0.0.0"
               };
    }

    /// <summary>
    /// Cache behind Locks; once it is non-null, the file is not read again.
    /// </summary>
    public static TelveRixLocks locks;

    public static TelveRixLocks Locks
    {
      get
      {
        if ( locks != null )
          return locks;

        try
        {
          if ( File.Exists( InstallerLocksFile ) )
          {
            TelveRixLocks updatedLocks = CreateCurrentInstallerLocks();
            locks = TelveRixLocks.FromXmlFile( InstallerLocksFile );

            Version updatedLocksVersion =
              DixVersion.CreateVersionFromString( updatedLocks.InstallerLockVersion );
            Version locksVersion = DixVersion.CreateVersionFromString( locks.InstallerLockVersion );
            if ( updatedLocksVersion > locksVersion )
            {
              locks = CreateCurrentInstallerLocks();
              WriteInstallerLocks( locks );
              return locks;
            }

            return locks;
          }

          locks = CreateCurrentInstallerLocks();
          WriteInstallerLocks( locks );
          return locks;
        }
        catch ( Exception ex )
        {
          // On any failure the defaults are cached without being written, so later calls do not
          // retry the file.
          DixTrace.WriteException( ex, "TelveRixLockManager" );
          locks = CreateCurrentInstallerLocks();
          return locks;
        }
      }
    }

    static void WriteInstallerLocks( TelveRixLocks locks )
    {
      try
      {
        DixDirectory.Create( Path.GetDirectoryName( InstallerLocksFile ) );
        // The file is deleted before writing, so a failed write leaves no file and the next load
        // recreates the defaults.
        DixFile.Delete( InstallerLocksFile );
        locks.ToXmlFile( InstallerLocksFile );
      }
      catch ( Exception ex )
      {
        DixTrace.WriteException( ex, "TelveRixLockManager" );
      }
    }

    /// <summary>
    /// Exact, case-sensitive string match against the list.
    /// </summary>
    public static bool IsInstallerContentObsolete( string content )
    {
      foreach ( string instlockContent in Locks.ObsoleteInstallationContents )
      {
        if ( instlockContent == content )
          return true;
      }

      return false;
    }

    public static bool IsInstallerVersionOk( Version installerVersion )
    {
      Version installerLockVersion = DixVersion.CreateVersionFromString( Locks.RequiredInstallerVersion );
      return !( installerVersion < installerLockVersion );
    }
  }
}

using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Databases
{
    /// <summary>
    /// A dix database: backup and restore, versioning, signature and running SQL.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixDatabase
    {
        /// <summary>
        /// Backs up to the given file.
        /// </summary>
        void Backup(String pathFileName);
        /// <summary>
        /// Restores from the given file.
        /// </summary>
        void Restore(String pathRestoreFile);

        /// <summary>
        /// Database name.
        /// </summary>
        String Name { get; }
        /// <summary>
        /// Increments the stored version.
        /// </summary>
        void IncrementVersion();
        /// <summary>
        /// Current version information.
        /// </summary>
        IDixDatabaseVersionInfo GetVersionInfo();

        /// <summary>
        /// True when the database signature is OK.
        /// </summary>
        bool IsSignatureOk();

        /// <summary>
        /// Server hosting the database.
        /// </summary>
        IDixDatabaseServer Server { get; }

        /// <summary>
        /// Connection string for the database.
        /// </summary>
        String GetConnectionString();
        /// <summary>
        /// Sets the timeout for database commands.
        /// </summary>
        void SetTimeOut(int timeOut);
        /// <summary>
        /// Stores the version together with its creation date text.
        /// </summary>
        void SetVersion(Version version, string CreateDate);

        /// <summary>
        /// True when the database can be reached.
        /// </summary>
        bool IsAvailable();

        /// <summary>
        /// Runs the given SQL statement.
        /// </summary>
        void ExecuteSQLStatement(string sqlStatement);

        /// <summary>
        /// Sets the database version - independently of ocde version.
        /// Needed by DixSqlUpdater to reflect the database updates to current database version (of old version, not of created db version).
        /// </summary>
        void SetDatabaseVersion(string version, string dateInfo);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixDatabaseServer
    {
        /// <summary>
        /// Is a local SQL server installed and a Dix SQL service running?
        /// </summary>
        bool IsDatabaseServerRunning();

        /// <summary>
        /// Starting a (local) Dix SQL service.
        /// </summary>
        void StartDatabaseServer();

        /// <summary>
        /// Stopping a (local) Dix SQL service.
        /// </summary>
        void StopDatabaseServer();

        /// <summary>
        /// Server name; settable, so it can be chosen at run time.
        /// </summary>
        String Name{get;set;}

        /// <summary>
        /// Sets the password used to connect.
        /// </summary>
        void SetPassword(String password);

        /// <summary>
        /// True when the server runs on this machine.
        /// </summary>
        bool IsLocalServer();

        /// <summary>
        /// Backup directory on the client.
        /// </summary>
        string ClientBackupDirectory { get; }


        /// <summary>
        /// True when a local dix SQL server has to be started.
        /// </summary>
        bool NeedsStartLocalDixSqlServer();

        /// <summary>
        /// Sets the administrator password; the result is returned as an int code.
        /// </summary>
        int SetSAPassword();
        /// <summary>
        /// Deletes all NT users; the result is returned as an int code.
        /// </summary>
        int DeleteAllNTUser();
    }

    /// <summary>
    /// Version information of a database.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixDatabaseVersionInfo
    {
        /// <summary>
        /// Version number.
        /// </summary>
        Version Version { get;}
        /// <summary>
        /// Description of the version.
        /// </summary>
        String Description { get;}
        /// <summary>
        /// Version id as text.
        /// </summary>
        String VersionId { get;}
    }
}

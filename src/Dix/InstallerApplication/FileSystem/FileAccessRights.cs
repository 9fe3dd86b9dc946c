/*
 * Resolves well-known Windows security identifiers to account names and grants one of them an
 * allow rule on a directory. SetUserPermissions takes the account for the World SID, logs the step
 * to the console, and passes the account to AddDirectorySecurity. That method reads the
 * directory's access control list, appends an inheritable rule and writes the list back.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

namespace TordeRio.Dix.InstallerApplication.FileSystem
{
    internal class FileAccessRights
    {
        // Methods
        public static NTAccount GetAccountAuthenticatedUser()
        {
            // Translating the SID yields the account name as the local system spells it, rather
            // than a fixed string.
            return new NTAccount(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null).Translate(typeof(NTAccount)).Value);
        }

        public static NTAccount GetAccountJeder()
        {
            return new NTAccount(new SecurityIdentifier(WellKnownSidType.WorldSid, null).Translate(typeof(NTAccount)).Value);
        }

        public static void SetUserPermissions(string dir)
        {
            // Only read and execute are granted, so the rule adds no write access.
            FileSystemRights rights = FileSystemRights.ReadAndExecute;
            NTAccount account = GetAccountJeder();
            Console.WriteLine(string.Format("Adding access control entry for user: {0}, for directory: {1}", account.Value, dir));
            FileAccessRights.AddDirectorySecurity(dir, account, rights, AccessControlType.Allow);
        }

        private static void AddDirectorySecurity(string directory, NTAccount account, FileSystemRights rights, AccessControlType controlType)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(directory);
            DirectorySecurity security = directoryInfo.GetAccessControl();
            // ObjectInherit plus ContainerInherit, with no propagation flags, make the rule apply
            // to the directory, its files and its subdirectories at every depth.
            InheritanceFlags inheritanceFlags = InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit;
            PropagationFlags propagationFlags = PropagationFlags.None;
            FileSystemAccessRule rule = new FileSystemAccessRule(account, rights, inheritanceFlags, propagationFlags, controlType);
            // AddAccessRule changes only the in-memory security object. Nothing takes effect on
            // disk until SetAccessControl writes it back.
            security.AddAccessRule(rule);
            directoryInfo.SetAccessControl(security);
        }
    }
}

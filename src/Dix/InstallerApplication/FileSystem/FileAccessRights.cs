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
            return new NTAccount(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null).Translate(typeof(NTAccount)).Value);
        }

        public static NTAccount GetAccountJeder()
        {
            return new NTAccount(new SecurityIdentifier(WellKnownSidType.WorldSid, null).Translate(typeof(NTAccount)).Value);
        }

        public static void SetUserPermisssions(string dir)
        {
            NTAccount account1;
            string text1;
            string text2;
            FileSystemRights rights1 = FileSystemRights.ReadAndExecute;
            account1 = GetAccountJeder();
            text1 = account1.Value;
            text2 = string.Format("Adding access control entry for user: {0}, for directory: {1}", text1, dir);
            Console.WriteLine(text2);
            FileAccessRights.AddDirectorySecurity(dir, account1, rights1, AccessControlType.Allow);
            return;
        }

        private static void AddDirectorySecurity(string directory, NTAccount account, FileSystemRights rights, AccessControlType controlType)
        {
            DirectoryInfo info1 = new DirectoryInfo(directory);
            DirectorySecurity security1 = info1.GetAccessControl();
            InheritanceFlags flags1 = InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit;
            PropagationFlags flags2 = PropagationFlags.None;
            FileSystemAccessRule rule1 = new FileSystemAccessRule(account, rights, flags1, flags2, controlType);
            security1.AddAccessRule(rule1);
            info1.SetAccessControl(security1);
            return;
        }
    }
}

namespace TordeRio.Dix.InstallerApplication.Installer
{
    using System.Security.Principal;
    using System.Security.Permissions;
    using System.Diagnostics;

    internal class UserRights
    {
        /// <summary>
        /// True only if the current Windows identity is in the built-in Administrators role. Either
        /// result is traced under the "TelveRix" category.
        /// </summary>
        public static bool HasAdministrativeRights()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal windowsPrincipal = new WindowsPrincipal(identity);

            if (windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                Trace.WriteLine("User Rights: Administrator","TelveRix");
                return true;
            }
            Trace.WriteLine("User Rights: no Administrator", "TelveRix");
            return false;
        }
    }
}

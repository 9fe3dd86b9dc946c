namespace TordeRio.Dix.Tools
{
    /// <summary>
    /// Constant table for values provided in InstallConfig.xml.
    /// values are identical to WshSpecialFolders.folder.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class WshSpecialFolders {
        //All users start menu location, e.g. C:\Documents and Settings\All Users\Start Menu.
        public static string AllUsersStartMenu = "AllUsersStartMenu";

        //All users desktop location.
        public static string AllUsersDesktop = "AllUsersDesktop";

        //All users programs location.
        public static string AllUsersPrograms = "AllUsersPrograms";

        //All users startup location.
        public static string AllUsersStartup = "AllUsersStartup";

        //Current users desktop location.
        public static string Desktop = "Desktop";

        //Current users favorites location.
        public static string Favorites = "Favorites";

        //Windows font folder.
        public static string Fonts = "Fonts";

        //Current users document folder, this is a standard (if hidden) directory on windows explorer.
        public static string MyDocuments = "MyDocuments";

        //Current users programs location.
        public static string Programs = "Programs";

        //Current users recent documents location.
        public static string Recent = "Recent";

        //Current users start menu location.
        public static string StartMenu = "StartMenu";

        //Current users startup location.
        public static string Startup = "Startup";

    }
}

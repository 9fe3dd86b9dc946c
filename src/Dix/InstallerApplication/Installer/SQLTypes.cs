/*
 * Supplies fixed display names for SQL Server editions, which are assigned to SQLInstanceInfo.Type
 * to mark which kind of instance was found.
 */
namespace TordeRio.Dix.InstallerApplication.Installer
{
    static class SQLTypes
    {
        internal static string MSDE
        {
            get { return "Microsoft SQL Server Desktop Engine"; }
        }
        internal static string SSE
        {
            get { return "Microsoft SQL Server 2008 Express Edition"; }
        }        
        internal static string None
        {
            get { return "None"; }
        }
    }
}

/*
 * Kinds of installation an install context reports: application, data, or first start.
 */
namespace TordeRio.Dix.Interfaces.Installer
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public enum DixInstallationType
    {
        Application, Data, AtFirstStart
    }
}

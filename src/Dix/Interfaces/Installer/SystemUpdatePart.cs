/*
 * Parts of the system that an update can target; each IDixSystemUpdate reports one of them through
 * Part.
 */
namespace TordeRio.Dix.Interfaces.Installer
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public enum SystemUpdatePart
    {
        ArchiveDB,
        Workshop,
        Prüfberichtsnummer,
        License,
        VehicleDB,
        Firmware,
    }
}

/*
 * Four system preparation states as an enum, numbered 0 to 3 in the order they are declared.
 */
using TordeRio.Dix.InstallerApplication.States;
using TordeRio.Dix.InstallerApplication.Component.Errors;

namespace TordeRio.Dix.InstallerApplication.Data
{
    enum SystemPrepareStates
    {
        UninstallLegacyDix,
        InstallFonts,
        DeinstalSQLServerMSDE2000,
        NoUninstallSQLServerExpress
    }
}

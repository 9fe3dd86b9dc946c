/*
 * Two deinstaller modes, Deinstall (0) and DeinstallData (1).
 */
using TordeRio.Dix.InstallerApplication.Data;
namespace TordeRio.Dix.InstallerApplication.Deinstaller
{
	enum DeinstallerMode
	{
		Deinstall,
		DeinstallData
	}
}

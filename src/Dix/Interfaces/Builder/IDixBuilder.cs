/*
 * Declares one entry point that builds dix into the given installation path.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Builder
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixBuilder
    {
        void BuildDix(string pathOfInstallation);
    }
}

/*
 * Carries the outcome of a build as a single IDixPackageList of packages.
 */
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Packages;

namespace TordeRio.Dix.Interfaces.Builder
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixBuildResults
    {
        IDixPackageList Packages { get; }
    }
}

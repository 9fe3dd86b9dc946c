/*
 * Joins a component's configuration to its context of names and directories, with one call to
 * write its settings.
 */
using TordeRio.Dix.Interfaces.Data;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Configuration
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixComponentConfiguration
    {
        IDixComponentConfigurationContext Component { get;}

        void WriteSettings();
    }
}

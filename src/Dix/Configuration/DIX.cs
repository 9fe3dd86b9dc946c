using TordeRio.Dix.Interfaces.Configuration;
using TordeRio.Dix.Microkernel;

namespace TordeRio.Dix.Configuration
{
    /// <summary>
    /// Shortcuts of the configuration classes to the microkernel.
    /// </summary>
    internal class DIX
    {
        public static IDixConfigurationManager ConfigurationManager
        {
            get
            {
                return DixGlobalObject<IDixConfigurationManager>.Instance;
            }
        }
    }
}

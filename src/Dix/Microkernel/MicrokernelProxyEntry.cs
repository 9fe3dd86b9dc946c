/*
 * Registration for a proxy component, copied from an entry parsed by GetEntry, plus the names of
 * the components it stands in for; the factory leaves those components out of its list of entries
 * without proxies.
 */
using System.Collections.Generic;

namespace TordeRio.Dix.Microkernel
{
    class MicrokernelProxyEntry : MicrokernelConfigurationEntry
    {
        List<string> proxyforcomponents;

        /// <summary>
        /// Initialize a Entry in Microkernel Configuration File.
        /// </summary>
        /// <param name="obEntry"></param>
        public MicrokernelProxyEntry(MicrokernelConfigurationEntry obEntry)
        {
            // Description, DefaultImplementation and ApplicationStartupInitialization are not
            // copied and keep their base-class defaults.
            proxyforcomponents = new List<string>();
            this.ImplementingType = obEntry.ImplementingType;
            this.ImplementedInterface = obEntry.ImplementedInterface;
            this.DisplayName = obEntry.DisplayName;
            this.CoreExtensionComponent = obEntry.CoreExtensionComponent;
            this.ComponentName = obEntry.ComponentName;
            this.AssemblyName = obEntry.AssemblyName;
            this.ObjectCreationMode = obEntry.ObjectCreationMode;

        }

        /// <summary>
        /// Returns the live list, which the factory's proxy loaders fill from Component elements
        /// after construction.
        /// </summary>
        public List<string> ProxyForComponents
        {
            get
            {
                return proxyforcomponents;
            }
        }
    }
}

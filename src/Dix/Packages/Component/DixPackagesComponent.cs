/*
 * Declares the packages component, reached through a shared instance, together with the
 * description that fixes its id, name and root.
 */
using System;
using TordeRio.Dix.Component;
using TordeRio.Dix.Microkernel;

namespace TordeRio.Dix.Packages.Component
{
    /// <summary>
    /// The packages component; its temp directory is where packages are put together and unpacked.
    /// </summary>
    internal class DixPackagesComponent : DixComponent
    {
        internal static DixPackagesComponent Singleton
        {
            // The constructor is private, so code outside this class gets the component through
            // this property.
            get { return Singleton<DixPackagesComponent>.Instance; }
        }

        private DixPackagesComponent()
            : base(new DixPackagesComponentDescription())
        {
        }
    }

    internal class DixPackagesComponentDescription : DixComponentDescription
    {
        public DixPackagesComponentDescription()
        {
            // Fixed id identifying this component.
            componentId = new Guid("95899bae-0339-4681-b57f-b93130abcd11");
            componentName = "DixPackages";
            componentRoot = "Components\\DixPackages";
        }
    }
}

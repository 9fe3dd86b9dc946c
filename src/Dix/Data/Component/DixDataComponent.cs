/*
 * Describes the DixData component to its DixComponent base: a fixed id, the name "DixData", the
 * component folder, and a factory for the interfaces it supports. Callers reach the single
 * instance through Singleton, which DIX.Component forwards to. Each request for the builder or
 * installer interface creates a new object, and any other interface gets the default value.
 */
using System;
using TordeRio.Dix.Component;
using TordeRio.Dix.Data.Component.Build;
using TordeRio.Dix.Data.Component.Install;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Microkernel;

namespace TordeRio.Dix.Data.Component
{
    /// <summary>
    /// The DixData component: hands out its builder and installer.
    /// </summary>
    internal class DixDataComponent : DixComponent
    {
        internal static DixDataComponent Singleton
        {
            get { return Singleton<DixDataComponent>.Instance; }
        }

        private DixDataComponent()
            : base(new DixDataComponentDescription())
        {
        }

        /// <summary>
        /// T is compared for exact equality, so a request for any other interface falls through to
        /// default(T), which is null for the reference types `as T` allows.
        /// </summary>
        protected override T GetSupportedInterface<T>()
        {
            if (typeof(T) == typeof(IDixComponentBuilder)) return new DixDataBuilder() as T;
            if (typeof(T) == typeof(IDixComponentInstaller)) return new DixDataInstaller() as T;
            return default(T);
        }
    }

    internal class DixDataComponentDescription : DixComponentDescription
    {
        public DixDataComponentDescription()
        {
            componentId = new Guid("8c0ecd77-bef3-4378-b626-0820daaedadc");
            componentName = "DixData";
            componentRoot = "Components\\DixData";
        }
    }
}

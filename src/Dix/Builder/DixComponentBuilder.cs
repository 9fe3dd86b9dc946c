using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Packages;

namespace TordeRio.Dix.Builder
{
    /// <summary>
    /// Base of the component builders; a component builder builds its package list.
    /// </summary>
    [ComVisible(false)]
    public abstract class DixComponentBuilder : IDixComponentBuilder
    {
        protected abstract IDixPackageFileList BuildComponent(IDixBuildContext context);

        IDixPackageFileList IDixComponentBuilder.BuildComponent(IDixBuildContext context)
        {
            return BuildComponent(context);
        }

        /// <summary>
        /// No package is optional unless a builder says so.
        /// </summary>
        public virtual List<String> OptionalPackages
        {
            get { return new List<String>(); }
        }
    }
}

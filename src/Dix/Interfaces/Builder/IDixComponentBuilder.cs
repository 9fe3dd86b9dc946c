using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Component;
using TordeRio.Dix.Interfaces.Packages;

namespace TordeRio.Dix.Interfaces.Builder
{
    /// <summary>
    /// Implemented by components that can build and package themselves.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixComponentBuilder
    {
        /// <summary>
        /// Deletes the directories from a previous build.
        /// Builds the component, creates packages and delivers the files.
        /// </summary>
        IDixPackageFileList BuildComponent(IDixBuildContext context);

        /// <summary>
        /// Specifies which packages (list of user friendly packages names) will not be
        /// installed by DevSetup (so they are skipped).
        /// </summary>
        List<String> OptionalPackages { get; }
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Component;
using TordeRio.Dix.Interfaces.Packages;

namespace TordeRio.Dix.Interfaces.Builder
{
	/// <summary>
	/// This interfaces defines the building process logic for dix applications.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixApplicationBuilder
	{
		/// <summary>
		/// Builds a given xml buildInfoFile structured dix application.
		/// </summary>
		int BuildApplication(String buildInfoFile);

        /// <summary>
        /// Files produced or changed by the build that should be committed afterwards; components
        /// add entries through IDixBuildContext.AddFileToCommit.
        /// </summary>
        List<String> CommitableFiles { get; }
    }
}

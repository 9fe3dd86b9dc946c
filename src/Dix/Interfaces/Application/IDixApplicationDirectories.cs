using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Application
{
	/// <summary>
	/// Directory paths of an application; read-only for callers.
	/// </summary>
	[ComVisible(false)]
	public interface IDixApplicationDirectories
	{
		#region Methods
		#endregion

		#region Properties

        /// <summary>
        /// Gets the applicationdirectory
        /// </summary>
        string Application { get; }

        /// <summary>
        /// Gets the applications build output directory
        /// </summary>
        string ApplicationBuildOutput { get; }

        /// <summary>
        /// Gets the applications installation directory
        /// </summary>
        string ApplicationInstall { get; }

        /// <summary>
        /// Gets the applications temp directory
        /// </summary>
        string Temp { get; }
		#endregion
	}
}

using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Application
{
    /// <summary>
    /// Reduced process view for the installer, which only exposes its logging directory.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ITelveRixApplicationProcess
	{
		/// <summary>
		/// Returns the logging directory of the application.
		/// </summary>
		string ApplicationLoggingDirectory{get;}
	}
}

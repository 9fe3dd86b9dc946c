namespace TordeRio.Dix.DixApplications
{
    using System.Collections.Generic;

    /// <summary>
    /// Reference finder to detect applications running on device.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ApplicationRedirector
    {
        /// <summary>
        /// Private dictionary to hold information about application redirections.
        /// key: file name of application to be redirected;
        /// value: target file name when redirection occurs.
        /// </summary>
        private static Dictionary<string, string> ApplicationRedirections = new Dictionary<string, string>();

        /// <summary>
        /// Set application redirection.
        /// Every application can be redirected on evaluation.
        /// </summary>
        /// <param name="fromApplicationName">Name of caller application to be redirect.</param>
        /// <param name="toApplicationName">Name of called application.</param>
        public static void SetApplicationRedirection(string fromApplicationName, string toApplicationName)
        {
            // Setting a name again overwrites its earlier target. A null name throws.
            ApplicationRedirections[fromApplicationName] = toApplicationName;
        }
        
        /// <summary>
        /// Get application redirection.
        /// </summary>
        /// <param name="applicationName">Name of application to be checked for redirection.</param>
        /// <returns>Application file name including extension.</returns>
        public static string GetApplicationRedirection(string applicationName)
        {
            // Keys are case-sensitive, and unknown names map to themselves.
            if (!ApplicationRedirections.ContainsKey(applicationName))
                return applicationName;

            // A redirection is followed once and is not chained further.
            return ApplicationRedirections[applicationName];
        }
    }
}

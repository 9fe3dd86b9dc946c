/*
 * Four outcomes of a logging folder check in the QUAVANIA namespace: Unknown, the folder exists,
 * it does not exist, or the check threw.
 */
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces;
using TordeRio.Dix.InstallerApplication.Data;
using Microsoft.Win32;
using TordeRio.Dix.InstallerApplication.Component;
using TordeRio.Dix.Configuration.ConfigurationFile;
using TordeRio.Dix.InstallerApplication.Component.Errors;

namespace TordeRio.Dix.InstallerApplication.Special.QUAVANIA
{
    enum LoggingDirStatus
    {
        /// <summary>
        /// Unknown is 0, so a field that was never assigned reads as Unknown.
        /// </summary>
        Unknown,
        QUAVANIALoggingDirExists,
        QUAVANIALoggingDirDoesNotExists,
        QUAVANIALoggingDirException
    }
}

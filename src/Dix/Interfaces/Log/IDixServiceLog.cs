/*
 * Service log that records changes made by service functions as entries with dongle id, function
 * name, old value and new value; it can read all entries back, sign the log and verify it.
 */
using System.Collections.Generic;

namespace TordeRio.Dix.Interfaces.Log
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixServiceLog
    {
        /// <summary>
        /// This overload takes an explicit timestamp, while the others leave the timestamp out, and
        /// one of them adds a flag for signing.
        /// </summary>
        string WriteEntry(string timestamp, string dongleid, string servicefunction, string oldvalue, string newvalue);
        string WriteEntry(string dongleid, string servicefunction, string oldvalue, string newvalue, bool signServiceLog);
        string WriteEntry(string dongleid, string servicefunction, string oldvalue, string newvalue);

        List<IDixServiceLogItem> ReadAllEntrys();

        bool SignServiceLog();

        bool VerifyServiceLog();

        string LogFilePathAndName { get; }

        string LogFileNameWithoutExtension { get; }
    }
}

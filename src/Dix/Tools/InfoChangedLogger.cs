/*
 * Remembers the last value seen for each key and writes a Trace line, with the prefix as category,
 * only when a key is new ("key value") or its value differs ("key old => new"). LogChanges returns
 * false just when the value is unchanged.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace TordeRio.Dix.Tools
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class InfoChangedLogger {
        Dictionary<string, string> Infos = new Dictionary<string, string>();
        private string logPrefix;

        public InfoChangedLogger(string logPrefix)
        {
            this.logPrefix = logPrefix;
        }

        public bool LogChanges(string key, string value) {
            string val = "";
            if (Infos.TryGetValue(key, out val)) {
                if (val == value)
                    return false;
                Infos[key] = value;
                Trace.WriteLine(key + " " + val + " => " + value, logPrefix);
            }
            else {
                Infos.Add(key, value);
                Trace.WriteLine(key + " " + value, logPrefix);
            }
            return true;
        }
    }
}

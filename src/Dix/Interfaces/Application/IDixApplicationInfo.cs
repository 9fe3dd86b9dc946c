/*
 * Read-only description of an application: names, Guid, version as a string rather than a Version,
 * exe file name, start arguments and whether autostart is allowed.
 */
using System;
using TordeRio.Dix.Interfaces.License;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Application
{
    [ComVisible(false)]
    public interface IDixApplicationInfo
    {
        string ApplicationName { get; }
        string ApplicationDisplayName { get; }
        Guid ApplicationGuid { get; }
        string ApplicationVersion { get; }
        string ApplicationExeFileName { get; }
        string StartArguments { get; }
        bool AutostartApplicationAllowed { get; }
    }
}

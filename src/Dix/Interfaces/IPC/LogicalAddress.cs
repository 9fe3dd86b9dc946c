/*
 * Logical endpoints that IPC messages come from or go to; Unknown is first, so it is the default
 * value 0.
 */
using System;

namespace TordeRio.Dix.Interfaces.IPC
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public enum LogicalAddress
    {
        Unknown,
        BaseSystem,
        MT,
        GFS,
        Uri
    };
}

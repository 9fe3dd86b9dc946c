/*
 * Describes a loaded component by id, name, version and directory set, with a generic lookup for
 * further interfaces it supports and string properties by name.
 */
using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Component
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixComponent
    {
        IDixComponentDirectories Directories { get; }

        /// <summary>
        /// IDixComponentManager.GetComponent finds a loaded component by this Guid.
        /// </summary>
        Guid ComponentId { get; }

        String ComponentName { get; }

        /// <summary>
        /// Please use typed version instead! e. g. 
        /// IDixComponentInfo componentInfo = GetSupportedInterface&lt;IDixComponentInfo&gt;();
        /// </summary>
        T GetSupportedInterface<T>() where T : class;

        Version ComponentVersion
        { get; }

        string GetComponentProperty(string name);
    }
}

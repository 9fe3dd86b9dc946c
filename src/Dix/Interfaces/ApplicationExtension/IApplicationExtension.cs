using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Application;

namespace TordeRio.Dix.Interfaces.ApplicationExtension
{
    /// <summary>
    /// This is the main interface for all application extensions. Application
    /// extensions are little tools that can be started by any other dix
    /// application and that will return after a given time or if the user
    /// closes it.
    /// 
    /// Thie interface MUST be implemented by all ApplicationExtension components.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IApplicationExtension
    {
        /// <summary>
        /// Unique name used to identify the extension; display and version data are kept in
        /// separate members.
        /// </summary>
        string ApplicationExtensionName
        { get; }

        /// <summary>
        /// Name shown to the user.
        /// </summary>
        string ApplicationExtensionDisplayName
        { get; }

        /// <summary>
        /// Version of the extension itself, kept apart from the version of the interface it
        /// implements.
        /// </summary>
        string ApplicationExtensionVersion
        { get; }

        /// <summary>
        /// Interface version the extension was built against, so the host can check compatibility
        /// with this contract.
        /// </summary>
        string ApplicationExtensionInterfaceVersion
        { get; }

        /// <summary>
        /// Name of the application this extension extends.
        /// </summary>
        string ExtendedApplicationName
        { get; }

        /// <summary>
        /// Returns an object implementing the named interface type, or null if the extension does
        /// not support it.
        /// </summary>
        Object GetSupportedInterface(string interfaceTypeName);

        /// <summary>
        /// Called by Dix core system when the extension should be started, e.g. after creation of the extension object
        /// </summary>
        string XmlAutostartCommand
        { get; }

        /// <summary>
        /// Gets all properties as a dictionary. Gui may for example set some dix related directories.
        /// </summary>
        Dictionary<string, string> ApplicationExtensionProperties { get; }

        /// <summary>
        /// This method is called from IDixApplicationManager when DIX application is closed 
        /// and extension objects are released. We need this method, because we can not call 
        /// dispose from application manager. Every component gets its own appdomain for configuration, 
        /// measurement etc. stuff - the appdomain gets disposed, when configuration gui is closed. 
        /// Another use of this method is for implementing user specific behavior during DIX application closing
        /// for example "Save current settings of extension?".
        /// </summary>
        void ApplicationShutdown();
    }
}

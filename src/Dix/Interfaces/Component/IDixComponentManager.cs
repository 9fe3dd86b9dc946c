using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Backup;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Command;
using TordeRio.Dix.Interfaces.Configuration;
using TordeRio.Dix.Interfaces.Errors;
using TordeRio.Dix.Interfaces.Installer;
using TordeRio.Dix.Interfaces.Results;
using TordeRio.Dix.Interfaces.Settings;
using TordeRio.Dix.Interfaces.TestProcedure;

namespace TordeRio.Dix.Interfaces.Component
{
    /// <summary>
    /// A manager class for component specific objects. A component can have
    /// several objects having different tasks. This manager class
    /// loads all dll's and also assemblies loaded via .net loading and registers
    /// all component object which implement special interfaces. This
    /// manager class is intended for usage in procedures and software components 
    /// but <b>must not</b> be used in dix core code, because dix core code is not 
    /// designed to support unloading of components.
    /// </summary>
    /// <example>
    /// If a procedure is started by the statemachine, it can request a
    /// complete list of all errorTable instances by using the
    /// GetErrorTables() function of the ComponentManger which has
    /// loaded all components.
    /// <code>
    /// ComponentManager.GetErrorTables( out List&lt;IDixErrorTable&gt; errorTables )
    /// </code>
    /// </example>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixComponentManager
    {
        /// <summary>
        /// Returns the first component with the given GUID in its key
        /// or null if no such component has been loaded. GUIDs are unique
        /// so only one component will be returned.
        /// </summary>
        /// <param name="componentGuid"></param>
        IDixComponent GetComponent(Guid componentGuid);

        /// <summary>
        /// Gets the component by stripping the beginning of the given component name by "Dix".
        /// E.g. given component name "DixVoltageECU", the DixVoltageECU component
        /// will be found and returned. E.g. given "DixDsoInfo" the DixDsoInfo component 
        /// will be found and returned.
        /// </summary>
        /// <param name="componentName">Name of the component, including "Dix" at beginning.</param>
        IDixComponent GetComponentByName(string componentName);

        /// <summary>
        /// Returns all components.
        /// </summary>
        /// <returns>A list of all components.</returns>
        List<IDixComponent> GetComponents();

        /// <summary>
        /// Returns all error tables found in all components. List contains
        /// all errortables found in all components
        /// </summary>
        /// <returns>A dictionary of ErrorTable, component.</returns>
        Dictionary<IDixErrorTable, IDixComponent> GetErrorTables();

        /// <summary>
        /// Returns all dix command targets found in all components.
        /// </summary>
        /// <returns>A dictionary of DixCommandTarget, component.</returns>
        Dictionary<IDixCommandTarget, IDixComponent> GetCommandTargets();

        /// <summary>
        /// Returns all dix settings pages found in all components.
        /// </summary>
        /// <returns>A dictionary of DixSettingsPage, component.</returns>
        Dictionary<IDixSettingsPages, IDixComponent> GetSettingsPages();

        /// <summary>
        /// Gets all found dix component installers.
        /// </summary>
        /// <returns>A dictionary of ComponentInstaller, component.</returns>
        Dictionary<IDixComponentInstaller, IDixComponent> GetComponentInstallers();

        /// <summary>
        /// Returns all found dix component builders.
        /// </summary>
        /// <returns>A dictionary of ComponentBuilder, component.</returns>
        Dictionary<IDixComponentBuilder, IDixComponent> GetComponentBuilders();

        /// <summary>
        /// Returns all dix component configurations found.
        /// </summary>
        /// <returns>A dictionary of DixComponentConfiguration, component.</returns>
        Dictionary<IDixComponentConfiguration, IDixComponent> GetComponentConfigurations();

        /// <summary>
        /// Creates the test procedure to be used by the StateMachine
        /// </summary>
        /// <param name="testProcedureName">The name of the test procedure</param>
        ITestProcedure CreateTestProcedure(String testProcedureName);

        /// <summary>
        /// Returns all result store instances found in all components.
        /// </summary>
        /// <returns>A dictionary of result store, component.</returns>
        Dictionary<IDixResultStore, IDixComponent> GetResultStores();

        /// <summary>
        /// Returns all dix component infos found.
        /// </summary>
        /// <returns> A dictionary of componentInfo, component </returns>
        Dictionary<IDixComponentInfo, IDixComponent> GetComponentInfos();

        /// <summary>
        /// Same as GetComponentInfos, but only components for which the filter returns true are
        /// included.
        /// </summary>
        Dictionary<IDixComponentInfo, IDixComponent> GetFilteredComponentInfos(DixComponentFilter filter);

        /// <summary>
        /// Returns all dix component backup instances found in all components.
        /// </summary>
        /// <returns>A dictionary of dix component backup instance, component.</returns>
        Dictionary<IDixComponentBackup, IDixComponent> GetComponentBackups();

        /// <summary>
        /// Returns the interface found for the given component name.
        /// </summary>
        /// <returns>The Interface or null if no interface could be found.</returns>
        /// <seealso cref="IDixComponent.GetSupportedInterface{T}"/>
        T GetSupportedComponentInterface<T>(string componentName) where T : class;

        /// <summary>
        /// Returns all system updaters found, each with the component that supplies it.
        /// </summary>
        Dictionary<IDixSystemUpdate, IDixComponent> GetSystemUpdaters();
        /// <summary>
        /// Same as GetSystemUpdaters, but only components for which the filter returns true are
        /// included.
        /// </summary>
        Dictionary<IDixSystemUpdate, IDixComponent> GetFilteredSystemUpdaters(DixComponentFilter filter);
    }

    /// <summary>
    /// Generic access to optional interfaces of an object; returns null when the interface is not
    /// supported.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ISupportedInterfaces
    {
        /// <summary>
        /// Returns this object as T, or null if T is not supported.
        /// </summary>
        T GetSupportedInterface<T>() where T : class;
    }

    /// <summary>
    /// Main predicate / filter method for all componentManager methods to filter found components.
    /// E.g. use for filtering SystemUpdaters packages in build process.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate bool DixComponentFilter(IDixComponent component);
}

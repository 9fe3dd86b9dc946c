using System;
using TordeRio.Dix.Interfaces.Component;

namespace TordeRio.Dix.Interfaces.Microkernel
{
    /// <summary>
    /// Describes a component type: names, display data, startup initialization and an optional
    /// proxy component.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface ITypeReference
    {
        /// <summary>
        /// Beschreibungstext der TypeReference
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Komponentenname der TypeReference
        /// </summary>
        string ComponentName { get; }

        /// <summary>
        /// Schnittstellenname der TypeReference
        /// </summary>
        string InterfaceTypeName { get; }

        /// <summary>
        /// Anzeigename der componente
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gibt an ob bei Figure optionseiten des Components angezeigt bzw geprüft werden sollen.
        /// </summary>
        bool CoreExtensionComponent { get; }

        /// <summary>
        /// Gibt an, ob die Komponente Single Instanced ist und beim ApplicationStart initialisiert wird
        /// </summary>
        bool ApplicationStartupInitialization { get; }

        /// <summary>
        /// Der Name einer Proxy-Komponente; wenn ungleich Null, wird Proxy-Komponente als Object angelegt und versorgt
        /// 
        /// </summary>
        string ProxyComponentName { get; }
    }

    /// <summary>
    /// Selects which type references to list: All = 0 or ProxysOnly = 1.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public enum TypeReferenceFilter
    {
        All = 0,
        ProxysOnly = 1
    };
}

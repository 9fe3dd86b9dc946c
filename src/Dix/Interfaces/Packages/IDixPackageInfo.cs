using System;

namespace TordeRio.Dix.Interfaces.Packages
{
    /// <summary>
    /// Beschreibung (Info) eines Packages
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixPackageInfo
    {
        /// <summary>
        /// Guid that identifies this package, separate from ComponentId.
        /// </summary>
        Guid PackageId { get; }

        /// <summary>
        /// Name des Packages
        /// (Componente)
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Beschreibung des Packages
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Version des Pakets
        /// (Paket-Version)
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Erzeugungsdatum (Buildzeit)
        /// </summary>
        DateTime CreationDateTime { get; }

        /// <summary>
        /// Erzeugerinformation (Buildsystem)
        /// </summary>
        string PackageCreator { get; }
        
        /// <summary>
        /// Componentenid
        /// (Neu: "Vollständiger Komponentenpfad Containername/Containername/Containername/Containername/Componentename")
        /// </summary>
        Guid ComponentId { get; }

        /// <summary>
        /// Beschreibung der Komponente
        /// </summary> 
        string ComponentName { get; }

        /// <summary>
        /// Min Code Version (Älteste Version, die zu donem Paket passt)
        /// </summary> 

        string MinComponentCodeVersion { get; }

        /// <summary>
        /// Prüfsumme als String Format PackageHashValue 
        /// Eindeutige Identifitation 
        /// </summary>  
        string HashValue { get; }

        /// <summary>
        /// SVN-Version 
        /// </summary>
        string BuildVersion { get; }

        /// <summary>
        /// Früher "Installtype product|service"
        /// Soll inetsysid in sich aufnehmen 
        /// </summary> 
        string PackageType { get; }

        /// <summary>
        /// Free-text description of the package content.
        /// </summary>
        string ContentInfo { get; }

        #region For C# XML

        /// <summary>
        /// The three members below are strings kept for the C# XML form.
        /// </summary>
        string InstallMode { get; }

        string InstallConditions { get; }

        string ComponentVersion { get; }

        #endregion
    }
}

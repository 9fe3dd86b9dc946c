using System;
using System.Windows.Forms;
using TordeRio.Dix.Interfaces.Progress;

namespace TordeRio.Dix.Interfaces.Installer
{
    /// <summary>
    /// Data and hooks available while components are uninstalled. The hooks wrap component removal:
    /// the Before hook runs first, the After hook runs last.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixDeinstallContext
    {
        /// <summary>
        /// Dix-Version der Applikation
        /// </summary>
        string ApplicationVersion { get; }

        /// <summary>
        /// Der Name der Applikation, wie sie auf der Festplatte installiert wurde.
        /// </summary>
        string ApplicationName { get; }

        /// <summary>
        /// Der Name der Applikation, wie sie entwickelt wurde. In der Installation steht 
        /// jedoch der Zielname, unter dem die Applikation installiert werden soll.
        /// </summary>
        string OriginalApplicationName { get; }

        /// <summary>
        /// Der Name der Applikation, wie sie in der Systemsteuerung angezeigt wird (Ableitung, wenn nicht im Changelog vorhanden)
        /// </summary>
        string ApplicationDisplayName { get; }

        /// <summary>
        /// The full path to the application startup executable.
        /// </summary>
        string ApplicationExePath { get; } 

        /// <summary>
        /// Wird am Anfang des Deinstallation der Komponenten aufgerufen.
        /// Hier ist i.a. nichts zu tun, da bei der eigentlichen Deinstallation
        /// immer noch der alte Status gilt, der auch bei der Installation gilt.
        /// </summary>
        /// <param name="deinstallContext">Deinstallationskontext</param>
        /// <param name="progress">Fortschrittsanzeige</param>
        void BeforeComponentsDeinstallation(IDixDeinstallContext deinstallContext, IDixProgress progress);

        /// <summary>
        /// Wird am Ende der Deinstallation der Komponenten aufgerufen.
        /// Hier ist i.a. der Systemstatus für den nächsten Start der Deinstallationsapplikation
        /// einzustellen.
        /// </summary>
        /// <param name="deinstallContext">Deinstallationskontext</param>
        /// <param name="progress">Fortschrittsanzeige</param>
        void AfterComponentsDeinstallation(IDixDeinstallContext deinstallContext, IDixProgress progress);

        /// <summary>
        /// Handle des TelveRix-Fensters 
        /// </summary>
        IWin32Window TelveRixWindow { get; }
    }
}

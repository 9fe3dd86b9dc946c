using System;
using System.Timers;
using System.Windows.Forms;
using TordeRio.Dix.Interfaces.Component;
using TordeRio.Dix.Interfaces.Progress;

namespace TordeRio.Dix.Interfaces.Installer
{
    /// <summary>
    /// Data and hooks available while components are installed. BeforeComponentsInstallation and
    /// AfterComponentsInstallation bracket the component steps.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixInstallContext
    {
        /// <summary>
        /// Version of the installation being run. It is a System.Version, whereas
        /// ApplicationVersion is a string.
        /// </summary>
        Version InstallationVersion { get; }

        /// <summary>
        /// Das Quellverzeichnis der Installationsdateien.
        /// </summary>
        string ApplicationInstallationSourceDirectory { get; }

        /// <summary>
        /// Das Zielverzeichnis der Installationsdateien.
        /// </summary>
        string ApplicationDestinationDirectory { get; } 

        /// <summary>
        /// Full path to the application startup executable.
        /// </summary>
        string ApplicationExePath { get; }

        /// <summary>
        /// Dix-Version der Applikation
        /// </summary>
        string ApplicationVersion { get; }

        /// <summary>
        /// Der Service-Pack-Level der Applikation
        /// </summary>
        string ServicePackLevel { get; }

        /// <summary>
        /// Versionsnummer der bisher installierten Applikation.
        /// </summary>
        string InstalledApplicationVersion { get; }

        /// <summary>
        /// Der Name der Applikation, wie sie auf der Festplatte installiert wird. 
        /// </summary>
        string ApplicationName { get; }

        /// <summary>
        /// The application name, as it was used on development side. In the
        /// installation, the destination name is used. <see cref="ApplicationName"/>.
        /// </summary>
        string OriginalApplicationName { get; }

        /// <summary>
        /// Der Name der Applikation, wie sie in der Systemsteuerung angezeigt wird (als Ableitung, wenn nicht im Changelog vorhanden)
        /// </summary>
        string ApplicationDisplayName { get; }

        /// <summary>
        /// Installationsart.
        /// </summary>
        DixInstallationType InstallationType { get; }

        /// <summary>
        /// Wird am Anfang der Installation der Komponenten aufgerufen.
        /// Hier sollte  i.d.R. der Applikationsstatus für den Start der Install-Applikation gesetzt werden.
        /// </summary>
        /// <param name="progress">Fortschrittsanzeige</param>
        void BeforeComponentsInstallation(IDixInstallContext installContext, IDixProgress progress);

        /// <summary>
        /// Wird am Ende der Installation der Komponenten aufgerufen.
        /// Hier ist i.a. der Systemstatus für den Start der Applikation einzustellen.
        /// </summary>
        /// <param name="progress">Fortschrittsanzeige</param>
        void AfterComponentsInstallation(IDixInstallContext installContext, IDixProgress progress);

        /// <summary>
        /// Handle des TelveRix-Fensters 
        /// </summary>
        IWin32Window TelveRixWindow { get; }

        /// <summary>
        /// Schalter, ob Geräteteiber installiert werden sollen
        /// </summary>
        bool InstallDeviceDrivers { get; }

        /// <summary>
        /// Integer identifier of the configuration being installed.
        /// </summary>
        int DixConfigurationId { get; }

        /// <summary>
        /// Diese Komponenten wurde als MSI-Paket installiert.
        /// </summary>
        bool MsiInstallation { get; }

        /// <summary>
        /// Free-form parameter string passed to the installation.
        /// </summary>
        string CustomParameters { get; }
    }
}

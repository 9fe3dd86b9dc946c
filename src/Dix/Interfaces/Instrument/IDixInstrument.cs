using System;

namespace TordeRio.Dix.Interfaces.Instrument
{
    /// <summary>
    /// Identity data of a test instrument. All members are read-only strings.
    /// </summary>
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixInstrument
    {
        /// <summary>
        /// Hersteller des Gerätes
        /// </summary>
        string Manufacturer { get; }

        /// <summary>
        /// Modell diese Geräteklasse
        /// </summary>
        string Model { get; }

        /// <summary>
        /// Title.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Seriennummer des Gerätes
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// Version der Geräte-Firmware
        /// </summary>
        string Version { get; }

        /// <summary>
        /// ID, mit dem das System als Ganzes identifiziert werden kann. Dieser Wert wird im Peer2Peer-Sicherung verwendet.
        /// </summary>
        string SystemID { get; }

        /// <summary>
        /// HomologationNumber
        /// </summary>
        string HomologationNumber { get; }
    }
}

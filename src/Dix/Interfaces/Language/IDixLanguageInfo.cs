using System;

namespace TordeRio.Dix.Interfaces.Language
{
    /// <summary>
    /// Describes one language: its Guid, mnemonic, name and list.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixLanguageInfo
    {
        /// <summary>
        /// Die Guid der Sprache.
        /// </summary>
        Guid ID { get; }

        /// <summary>
        /// Der Mnemonic der Sprache, de-DE
        /// </summary>
        string Mnemonic { get; set; }

        /// <summary>
        /// Der Name der Sprache.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Welche Sprachen du verwendest
        /// </summary>
        object LanguageList { get; }
    }
}

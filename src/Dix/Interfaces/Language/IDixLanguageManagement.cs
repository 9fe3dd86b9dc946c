using System;
using System.Windows.Forms;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Interfaces.Component;

namespace TordeRio.Dix.Interfaces.Language
{
    /// <summary>
    /// Language tooling: translator and IDS editor dialogs, plus generation of text files for the
    /// build.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixLanguageManagement
    {
        /// <summary>
        /// Start des Translator-Dialoges
        /// </summary>
        Form StartTranslator(bool show);

        /// <summary>
        /// Start des IDSEditor-Dialoges
        /// </summary>
        Form StartIDSEditor(bool show);

        /// <summary>
        /// Generiert alle Textdateien einer Komponente. Es entstehen für jede Sprache mehrere XmlDateien.
        /// </summary>
        /// <param name="context">Build context</param>
        /// <param name="component">Komponente</param>
        /// <param name="destinationDirectory">Das Zielverzeichnis, in das die Textdateien geschrieben werden.</param> 
        /// <returns>Version des LanguageTextfiles</returns>
        Version GenerateLanguageTextFiles(IDixBuildContext context, IDixComponent component, string destinationDirectory);

        /// <summary>
        /// Generiert die Datei Languages.xml mit vorhandenen Sprachen
        /// </summary>
        /// <param name="context">Die Info über Sprachen liegt im Context</param>
        /// <param name="destinationDirectory">Das Zielverzeichnis, in das die Textdateien geschrieben werden.</param> 
        /// <returns>Version der Textdateien. Soll im Client-Changelog eingetragen werden.</returns>
        Version GenerateLanguagesInfoFile(IDixBuildContext context, string destinationDirectory);

        /// <summary>
        /// Clears stored data except the languages.
        /// </summary>
        void ClearAllButLanguages();
    }
}

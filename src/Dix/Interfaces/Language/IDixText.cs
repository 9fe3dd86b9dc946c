/*
 * Read access to localized texts by id. The indexer and Contains look up single texts, and
 * GetTextsOfTextClass collects a text class into a dictionary, recursively if asked.
 * WriteXslTextIncludeFile writes one or more classes into an XSL include file.
 */
using System.Collections.Generic;

namespace TordeRio.Dix.Interfaces.Language
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixText
    {
        /// <summary>
        /// Indexer
        /// </summary>
        string this[string ids] { get; }

        bool Contains(string ids);

        Dictionary<string, string> GetTextsOfTextClass(string textclass, bool recurse);

        void WriteXslTextIncludeFile(string xslFileName, string textClass, bool recurse);

        void WriteXslTextIncludeFile(string xslFilename, List<string> textClasses, bool recurse);
    }
}

/*
 * An IDixText that holds no texts. The indexer echoes the id back, Contains reports every id as
 * present, GetTextsOfTextClass returns null, and both WriteXslTextIncludeFile overloads do
 * nothing. Text.Store uses it when DixTools reports design time.
 */
namespace TordeRio.Dix.Data.Component.Text
{
    using System.Collections.Generic;
    using TordeRio.Dix.Interfaces.License;
    using TordeRio.Dix.Interfaces.Language;
    using TordeRio.Dix.Microkernel;

#region DummyTextStore
    /// <summary>
    /// Dummy Text Store
    /// </summary>
    internal class DummyTextStore : IDixText
    {
        public string this[string ids]
        {
            // Echoes the id, so this["DixData.Units.Bar"] returns DixData.Units.Bar.
            get { return ids; }
        }

        public bool Contains(string ids)
        {
            return true;
        }

        public Dictionary<string, string> GetTextsOfTextClass(string textclass, bool recurse)
        {
            // Returns null, not an empty dictionary, so callers must check before enumerating.
            return null;
        }

        public void WriteXslTextIncludeFile(string xslFileName, string textClass, bool recurse)
        {
        }

        public void WriteXslTextIncludeFile(string xslFileName, List<string> textClasses, bool recurse)
        {
        }
    }
#endregion
}

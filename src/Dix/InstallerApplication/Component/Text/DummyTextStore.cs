/*
 * IDixText that Text.Store uses at design time: every key counts as present and reads back as
 * itself, and neither export overload writes anything.
 */
using System.Collections.Generic;
using TordeRio.Dix.Interfaces.Language;
using TordeRio.Dix.Microkernel;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication.Component.Text
{
    class DummyTextStore : IDixText
    {

        #region IDixText Members

        /// <summary>
        /// Returns the key unchanged, so a caller asking for "X" shows "X".
        /// </summary>
        public string this[string ids]
        {
            get 
            {
                return ids;
            }
        }

        public bool Contains(string ids)
        {
            return true;
        }


        /// <summary>
        /// Returns null, not an empty dictionary, so callers must check before enumerating.
        /// </summary>
        public Dictionary<string, string> GetTextsOfTextClass(string textclass, bool recurse)
        {
            return null;
        }

        public void WriteXslTextIncludeFile(string xslFileName, string textClass, bool recurse)
        {
        }
        public void WriteXslTextIncludeFile(string xslFileName, List<string> textClasses, bool recurse)
        {
        }

        #endregion
    }
}

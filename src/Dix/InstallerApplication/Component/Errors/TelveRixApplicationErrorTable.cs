/*
 * Turns every value of TelveRixApplicationErrorCodes into an error description, looking up its
 * text in the text store and using an empty text when the key is absent. GetErrorDescriptions
 * rebuilds the list on each call. TraceErrorTable and WriteErrorInfo each call it and send the
 * result to the trace output or to an XML file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using TordeRio.Dix.Interfaces.Errors;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication.Component.Errors
{
    /// <summary>
    /// The TelveRixApplicationErrorCodes with their texts; an error has a text when the text files
    /// hold the key "TelveRixApplication.Errors.&lt;enum text&gt;".
    /// </summary>
    internal class TelveRixApplicationErrorTable : IDixErrorTable
    {
        /// <summary>
        /// Hints are not supported: both hint members always return an empty string.
        /// </summary>
        class ErrorDescription : IDixErrorDescription
        {
            public uint ErrorCode { get; set; }
            public string ErrorEnumText { get; set; }
            public string ErrorText { get; set; }
            public string ErrorTextId { get; set; }
            public string ErrorHint { get { return ""; } }
            public string ErrorHintTextId { get { return ""; } }
        }

        public List<IDixErrorDescription> GetErrorDescriptions()
        {
            List<IDixErrorDescription> descriptions = new List<IDixErrorDescription>();
            foreach (TelveRixApplicationErrorCodes code in Enum.GetValues(typeof(TelveRixApplicationErrorCodes)))
            {
                ErrorDescription description = new ErrorDescription();
                description.ErrorCode = (uint)code;
                description.ErrorEnumText = code.ToString();
                description.ErrorTextId = "TelveRixApplication.Errors." + description.ErrorEnumText;
                // Contains is checked first, so an error code without a text yields "" and the
                // indexer is never asked for a key it lacks.
                description.ErrorText = Text.Text.Store.Contains(description.ErrorTextId) ? Text.Text.Store[description.ErrorTextId] : "";
                descriptions.Add(description);
            }
            return descriptions;
        }

        /// <summary>
        /// Traces one line per error: code, enum text and text.
        /// </summary>
        internal void TraceErrorTable()
        {
            foreach (IDixErrorDescription description in GetErrorDescriptions())
            {
                Trace.WriteLine(string.Format("0x{0:X8} {0} {1} {2}", description.ErrorCode, description.ErrorEnumText, description.ErrorText), "TelveRixApplicationErrorTable");
            }
        }

        /// <summary>
        /// Writes the table as XML to the given file.
        /// </summary>
        internal void WriteErrorInfo(string fileName)
        {
            XElement table = new XElement("ErrorTable", new XAttribute("Component", "TelveRixApplication"));
            foreach (IDixErrorDescription description in GetErrorDescriptions())
            {
                // Codes are written as eight uppercase hex digits; for example, code 26 becomes
                // "0x0000001A".
                table.Add(new XElement("Error",
                    new XAttribute("Code", string.Format("0x{0:X8}", description.ErrorCode)),
                    new XAttribute("EnumText", description.ErrorEnumText),
                    new XAttribute("Text", description.ErrorText)));
            }
            // The folder is created before saving because saving into a folder that does not exist
            // would fail.
            DixDirectory.Create(Path.GetDirectoryName(fileName));
            table.Save(fileName);
            Trace.WriteLine("Error table written to " + fileName, "TelveRixApplicationErrorTable");
        }
    }
}

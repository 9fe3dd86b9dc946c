/*
 * Loads the installer's texts for one language from an embedded XML resource into a key-to-text
 * table. The static methods choose the language from the thread culture, limited to de, en or fr.
 * Each lookup first calls CheckInitialize, which rebuilds the table whenever the chosen language
 * differs from the loaded one. A language switch therefore takes effect on the next lookup. Export
 * and text-class queries are not supported.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Xml.Linq;
using TordeRio.Dix.InstallerApplication.Languages;
using TordeRio.Dix.Interfaces.Language;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication.Component.Text
{
    class EmbeddedResourceTextStore : IDixText
    {
        /// <summary>
        /// Shared by every instance; only SelectLanguage and SelectLanguageFromCurrentCulture
        /// change it.
        /// </summary>
        static internal string CurrentLanguageMnemonic = "en";
        /// <summary>
        /// Starts empty, so the first lookup always differs from CurrentLanguageMnemonic and loads
        /// the table.
        /// </summary>
        internal string LoadedLanguageMnemonic = "";

        /// <summary>
        /// Null until the first CheckInitialize, so it must only be read after that call.
        /// </summary>
        Dictionary<string, string> TextTable;


        /// <summary>
        /// Private, so only code inside this class can create an instance.
        /// </summary>
        private EmbeddedResourceTextStore()
        {
        }

        //*******************************************************************
        static public void SelectLanguageFromCurrentCulture()
        {
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            string name = culture.TwoLetterISOLanguageName;
            // Only these three languages have a text resource; a culture such as "fr-CA" gives
            // "fr", while "es" falls back to "en".
            if (name == "de" || name == "en" || name == "fr")
            {
                CurrentLanguageMnemonic = culture.TwoLetterISOLanguageName;
            }
            else
            {
                CurrentLanguageMnemonic = "en";
            }
        }
        //*******************************************************************
        /// <summary>
        /// -language: a language of DixLanguageTable becomes the thread's culture, so a later
        /// SelectLanguageFromCurrentCulture (as SMDixDeinstaller calls) keeps it; an empty or
        /// unknown mnemonic leaves the culture as it is.
        /// </summary>
        static public void SelectLanguage(string mnemonic)
        {
            DixLanguageInfo language = new DixLanguageTable().GetLanguageInfo(mnemonic);
            if (language != null)
            {
                try
                {
                    // If the culture cannot be built, the catch leaves the thread culture as it
                    // was, and the call below still runs.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(language.Mnemonic);
                }
                catch (CultureNotFoundException)
                {
                    Trace.WriteLine("No culture for language " + language.Name, "TelveRix");
                }
            }
            // Recomputes the mnemonic from the culture. A listed language outside de, en and fr
            // still ends up as "en".
            SelectLanguageFromCurrentCulture();
        }
        //*******************************************************************
        string GetTextFileResourceName(string mnemonic)
        {
            // For example, "de" gives a resource name ending in "DixText_de.xml".
            return "TordeRio.Dix.TelveRixApplication.Resources.Component.TextFiles.DixText_" + mnemonic + ".xml";
        }
        //*******************************************************************
        string GetTextFileAsString(string mnemonic)
        {
            string text;
            string res = GetTextFileResourceName(mnemonic);

            Trace.WriteLine(string.Format("Loading '{0}' Texts from: {1}", mnemonic, res), "TelveRix");
            text = DixResources.GetEmbeddedResourceAsString(res);
            return text;
        }
        //*******************************************************************
        void CheckInitialize()
        {
            if (LoadedLanguageMnemonic != CurrentLanguageMnemonic)
            {
                LoadedLanguageMnemonic = CurrentLanguageMnemonic;
                // The mnemonic is recorded before reading. If loading or parsing throws, this
                // language stays marked as loaded and keeps whatever rows were added.
                TextTable = new Dictionary<string, string>();

                string text = GetTextFileAsString(LoadedLanguageMnemonic);
                // The row fields must carry this namespace; otherwise Element finds nothing and
                // the table stays empty.
                XNamespace ns = XNamespace.Get("http://tempuri.org/DataSetTextFile.xsd");
                XElement root = XElement.Parse(text);

                XName nameIDS = ns + "IDS";
                XName nameText = ns + "Text";

                // Rows that lack IDS or Text are skipped, and a repeated IDS makes Add throw.
                foreach (XElement textRow in root.Elements())
                {
                    XElement idsField = textRow.Element(nameIDS);

                    XElement textField = textRow.Element(nameText);

                    if (idsField != null && textField != null)
                    {
                        TextTable.Add(idsField.Value, textField.Value);
                    }
                }
            }
        }
        //*******************************************************************
        #region IDixText Members

        bool IDixText.Contains(string ids)
        {
            CheckInitialize();
            // A null key throws here, because this member has no catch.
            return TextTable.ContainsKey(ids);
        }


        string IDixText.this[string ids]
        {
            get 
            {
                CheckInitialize();
                try
                {
                    if (TextTable.ContainsKey(ids))
                    {
                        return TextTable[ids];
                    }
                    else
                    {
                        // A missing key comes back marked, e.g. "?-X", so it is visible in the UI.
                        return "?-" + ids;
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.Message + e.StackTrace, "TextFileStore");
                    // ContainsKey throws on a null key, so null lands in this branch.
                    if (ids == null)
                    {
                        return "ids is null!";
                    }
                    else
                    {
                        return ids + ": ids not found";
                    }
                }
            }
        }

        Dictionary<string, string> IDixText.GetTextsOfTextClass(string textclass, bool recurse)
        {
            throw new NotSupportedException();
        }

        void IDixText.WriteXslTextIncludeFile(string xslFilename, List<string> textClasses, bool recurse)
        {
            throw new NotSupportedException();
        }

        void IDixText.WriteXslTextIncludeFile(string xslFileName, string textClass, bool recurse)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}

/*
 * Tests for the localized text tables, read by reflection: the text tree and the text id tree each
 * hold group fields whose string properties are the texts or the ids. Every text must resolve in
 * de, en and fr. The language comes from the -language switch when it names a usable language, and
 * otherwise from the thread culture. Both tests change the static language state and set English
 * again in finally.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using TordeRio.Dix.InstallerApplication;
using TordeRio.Dix.InstallerApplication.Component.Text;
using Xunit;

namespace TelveRix.Tests
{
    public class TextTests
    {
        /// <summary>
        /// Includes non-public members, so groups held in private fields and non-public properties
        /// are read too.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Reads every string property of the six groups (Data, Forms, ...) of a text or text id tree.
        /// </summary>
        private static List<string> ReadGroups(System.Type groupsType, object root)
        {
            List<string> values = new List<string>();
            // Each field of the root type is one group; its string properties are the texts or the
            // ids.
            foreach (FieldInfo group in groupsType.GetFields(Members))
            {
                object groupObject = group.GetValue(root);
                foreach (PropertyInfo property in group.FieldType.GetProperties(Members).Where(p => p.PropertyType == typeof(string)))
                {
                    // Reading a property runs its getter, so for the text tree this returns the
                    // text in the current language.
                    values.Add((string)property.GetValue(groupObject));
                }
            }
            return values;
        }

        private static List<string> TextIds()
        {
            // The id tree gives the key strings that DIX.Text is checked against.
            return ReadGroups(typeof(DixTextIdTelveRixApplication), DixTextIdTelveRixApplicationRoot.StaticInstance);
        }

        [Fact]
        public void EveryTextIsFoundInEveryLanguage()
        {
            try
            {
                foreach (string language in new[] { "de", "en", "fr" })
                {
                    EmbeddedResourceTextStore.CurrentLanguageMnemonic = language;
                    List<string> texts = ReadGroups(typeof(DixTextTelveRixApplication), DIX.Text);

                    // 102 string properties across all groups; adding or removing a text changes
                    // this count.
                    Assert.Equal(102, texts.Count);
                    // A failed lookup returns "?-" plus the id, as checked below, so no text may
                    // start with that prefix or be empty.
                    Assert.DoesNotContain(texts, text => text.StartsWith("?-") || text.Length == 0);
                    Assert.All(TextIds(), id => Assert.True(DIX.Text.Contains(id), language + ": " + id));
                }
                // An unknown id returns the "?-" prefix plus the id rather than throwing.
                Assert.Equal("?-TelveRixApplication.States.NoSuchText", DIX.Text["TelveRixApplication.States.NoSuchText"]);
            }
            finally
            {
                EmbeddedResourceTextStore.CurrentLanguageMnemonic = "en";
            }
        }

        [Fact]
        public void LanguageComesFromTheSwitchElseFromTheCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Only the language that Run chose is checked; the test does not use the return
                // code.
                Program.Run(new[] { "-language=de", "-testtelverixreturncode=0" });
                Assert.Equal("Abbrechen", DIX.Text.Forms.ButtonCancel);
                // The deinstaller selects from the culture again on entering; the switch must hold.
                EmbeddedResourceTextStore.SelectLanguageFromCurrentCulture();
                Assert.Equal("Abbrechen", DIX.Text.Forms.ButtonCancel);

                Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                Program.Run(new[] { "-testtelverixreturncode=0" });
                Assert.Equal("Annuler", DIX.Text.Forms.ButtonCancel);

                // "xx" is not a known language, so the fr-FR culture still decides.
                Program.Run(new[] { "-language=xx", "-testtelverixreturncode=0" });
                Assert.Equal("Annuler", DIX.Text.Forms.ButtonCancel);

                // A language of the table without a text file falls back to English.
                Program.Run(new[] { "-language=it", "-testtelverixreturncode=0" });
                Assert.Equal("Cancel", DIX.Text.Forms.ButtonCancel);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                EmbeddedResourceTextStore.CurrentLanguageMnemonic = "en";
            }
        }
    }
}

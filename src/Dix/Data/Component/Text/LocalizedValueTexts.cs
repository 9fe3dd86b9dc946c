// This code is automatically generated from xml-dictionary LocalizedValueTexts.Generated.xml
namespace TordeRio.Dix.Data.Component.Text {
    using System;
    using System.Collections.Generic;
    using System.Resources;
    /// <summary>
    /// Typed accessors for unit display texts. Each property hands a fixed key to Text.Store and
    /// returns whatever the store yields for it. Nothing is cached, so every read does a fresh
    /// lookup. Each key is "DixData.Units." followed by the property name as spelled. Renaming a
    /// property does not change its key, so the string literal must be edited by hand to stay in
    /// step with the dictionary.
    /// </summary>
    internal class DixTextDixDataUnits {
        internal string AbsorptionCoeff {
            get {
                // Example: reading Units.AbsorptionCoeff indexes the store with
                // "DixData.Units.AbsorptionCoeff". What comes back for a key the store lacks is
                // decided by the store, not here.
                return Text.Store["DixData.Units.AbsorptionCoeff"];
            }
        }
        internal string Bar {
            get {
                return Text.Store["DixData.Units.Bar"];
            }
        }
        internal string BarPerSec {
            get {
                return Text.Store["DixData.Units.BarPerSec"];
            }
        }
        /// <summary>
        /// Lower-case names such as ccm, kPA and kWh are kept as spelled, and the key carries the
        /// same casing, so the casing must match the dictionary entry.
        /// </summary>
        internal string ccm {
            get {
                return Text.Store["DixData.Units.ccm"];
            }
        }
        internal string Celsius {
            get {
                return Text.Store["DixData.Units.Celsius"];
            }
        }
        internal string CountPerCm3 {
            get {
                return Text.Store["DixData.Units.CountPerCm3"];
            }
        }
        internal string DegreeCamshaftAngle {
            get {
                return Text.Store["DixData.Units.DegreeCamshaftAngle"];
            }
        }
        internal string DegreeCrankingAngle {
            get {
                return Text.Store["DixData.Units.DegreeCrankingAngle"];
            }
        }
        internal string Fahrenheit {
            get {
                return Text.Store["DixData.Units.Fahrenheit"];
            }
        }
        internal string GOhm {
            get {
                return Text.Store["DixData.Units.GOhm"];
            }
        }
        internal string Henry {
            get {
                return Text.Store["DixData.Units.Henry"];
            }
        }
        internal string Hertz {
            get {
                return Text.Store["DixData.Units.Hertz"];
            }
        }
        internal string Hour {
            get {
                return Text.Store["DixData.Units.Hour"];
            }
        }
        internal string Humidity {
            get {
                return Text.Store["DixData.Units.Humidity"];
            }
        }
        internal string Kilometre {
            get {
                return Text.Store["DixData.Units.Kilometre"];
            }
        }
        internal string KiloWatt {
            get {
                return Text.Store["DixData.Units.KiloWatt"];
            }
        }
        internal string KOhm {
            get {
                return Text.Store["DixData.Units.KOhm"];
            }
        }
        internal string KOhmV {
            get {
                return Text.Store["DixData.Units.KOhmV"];
            }
        }
        internal string kPA {
            get {
                return Text.Store["DixData.Units.kPA"];
            }
        }
        internal string kWh {
            get {
                return Text.Store["DixData.Units.kWh"];
            }
        }
        internal string LambdaStart {
            get {
                return Text.Store["DixData.Units.LambdaStart"];
            }
        }
        internal string Liter {
            get {
                return Text.Store["DixData.Units.Liter"];
            }
        }
        internal string LiterPerHour {
            get {
                return Text.Store["DixData.Units.LiterPerHour"];
            }
        }
        internal string mAmpere {
            get {
                return Text.Store["DixData.Units.mAmpere"];
            }
        }
        internal string mgPercm3 {
            get {
                return Text.Store["DixData.Units.mgPercm3"];
            }
        }
        internal string microAmpere {
            get {
                return Text.Store["DixData.Units.microAmpere"];
            }
        }
        internal string microFarad {
            get {
                return Text.Store["DixData.Units.microFarad"];
            }
        }
        internal string microHenry {
            get {
                return Text.Store["DixData.Units.microHenry"];
            }
        }
        internal string miliLiter {
            get {
                return Text.Store["DixData.Units.miliLiter"];
            }
        }
        internal string MilliBar {
            get {
                return Text.Store["DixData.Units.MilliBar"];
            }
        }
        internal string MilliBarPerMin {
            get {
                return Text.Store["DixData.Units.MilliBarPerMin"];
            }
        }
        internal string MilliBarPerSec {
            get {
                return Text.Store["DixData.Units.MilliBarPerSec"];
            }
        }
        internal string milliFarad {
            get {
                return Text.Store["DixData.Units.milliFarad"];
            }
        }
        internal string milliHenry {
            get {
                return Text.Store["DixData.Units.milliHenry"];
            }
        }
        internal string MilliLitrePerMinute {
            get {
                return Text.Store["DixData.Units.MilliLitrePerMinute"];
            }
        }
        internal string milliLitrePerSec {
            get {
                return Text.Store["DixData.Units.milliLitrePerSec"];
            }
        }
        internal string MilliOhm {
            get {
                return Text.Store["DixData.Units.MilliOhm"];
            }
        }
        internal string milliVolt {
            get {
                return Text.Store["DixData.Units.milliVolt"];
            }
        }
        internal string Minute {
            get {
                return Text.Store["DixData.Units.Minute"];
            }
        }
        /// <summary>
        /// Minute and Minutes are separate keys, so the singular and plural forms can map to
        /// different texts.
        /// </summary>
        internal string Minutes {
            get {
                return Text.Store["DixData.Units.Minutes"];
            }
        }
        internal string MinutesPerCm3 {
            get {
                return Text.Store["DixData.Units.MinutesPerCm3"];
            }
        }
        internal string MOhm {
            get {
                return Text.Store["DixData.Units.MOhm"];
            }
        }
        internal string MOhmV {
            get {
                return Text.Store["DixData.Units.MOhmV"];
            }
        }
        internal string nanoAmpere {
            get {
                return Text.Store["DixData.Units.nanoAmpere"];
            }
        }
        internal string nanoFarad {
            get {
                return Text.Store["DixData.Units.nanoFarad"];
            }
        }
        internal string nanoHenry {
            get {
                return Text.Store["DixData.Units.nanoHenry"];
            }
        }
        internal string NewtonMeter {
            get {
                return Text.Store["DixData.Units.NewtonMeter"];
            }
        }
        internal string Ohm {
            get {
                return Text.Store["DixData.Units.Ohm"];
            }
        }
        internal string OhmV {
            get {
                return Text.Store["DixData.Units.OhmV"];
            }
        }
        internal string Percent {
            get {
                return Text.Store["DixData.Units.Percent"];
            }
        }
        internal string PercentCrankingAngle {
            get {
                return Text.Store["DixData.Units.PercentCrankingAngle"];
            }
        }
        /// <summary>
        /// Ppm and ppm are distinct members because C# names are case sensitive. Their keys also
        /// differ only in the case of the first letter, so each caller reaches exactly one of the
        /// two entries.
        /// </summary>
        internal string Ppm {
            get {
                return Text.Store["DixData.Units.Ppm"];
            }
        }
        internal string ppm {
            get {
                return Text.Store["DixData.Units.ppm"];
            }
        }
        internal string PumpSpeed {
            get {
                return Text.Store["DixData.Units.PumpSpeed"];
            }
        }
        internal string Rpm {
            get {
                return Text.Store["DixData.Units.Rpm"];
            }
        }
        internal string Sec {
            get {
                return Text.Store["DixData.Units.Sec"];
            }
        }
        internal string Velocity {
            get {
                return Text.Store["DixData.Units.Velocity"];
            }
        }
        internal string VolPercent {
            get {
                return Text.Store["DixData.Units.VolPercent"];
            }
        }
        /// <summary>
        /// Volt, VoltAC and VoltDC each read their own key, so the plain, alternating and direct
        /// voltage labels are maintained independently.
        /// </summary>
        internal string Volt {
            get {
                return Text.Store["DixData.Units.Volt"];
            }
        }
        internal string VoltAC {
            get {
                return Text.Store["DixData.Units.VoltAC"];
            }
        }
        internal string VoltDC {
            get {
                return Text.Store["DixData.Units.VoltDC"];
            }
        }
    }
    /// <summary>
    /// Groups text accessor objects under the DataSource and Units members. The root class derives
    /// from it, so a root instance exposes both, as in root.Units.Bar.
    /// </summary>
    internal class DixTextDixData {
        /// <summary>
        /// Field initializers create these objects anew for every DixTextDixData instance,
        /// including each root, rather than sharing one copy. DixTextDixDataUnits has no fields, so
        /// separate instances of it behave the same.
        /// </summary>
        internal DixTextDixDataDataSource DataSource = new DixTextDixDataDataSource();
        internal DixTextDixDataUnits Units = new DixTextDixDataUnits();
    }
    /// <summary>
    /// Holds a text that is fixed in code rather than looked up in Text.Store.
    /// </summary>
    internal class DixTextDixDataSystem {
        /// <summary>
        /// Empty is a public field, not a property, set to an empty literal at construction without
        /// consulting the store.
        /// </summary>
        public string Empty = "";
    }
    /// <summary>
    /// Adds a lazily created shared instance, a raw-key indexer and pass-through calls to
    /// Text.Store on top of the inherited DataSource and Units accessors.
    /// </summary>
    internal class DixTextDixDataRoot : DixTextDixData {
        /// <summary>
        /// Stays null until StaticInstance is first read, then holds that object for the rest of
        /// the program's run.
        /// </summary>
        private static DixTextDixDataRoot m_This;
        public static DixTextDixDataRoot StaticInstance {
            get {
                // The first read builds the instance, running the field initializers for
                // DataSource, Units and System. Every later read returns that same object.
                if (m_This == null) {
                    m_This = new DixTextDixDataRoot();
                }
                return m_This;
            }
        }
        /// <summary>
        /// Returns an empty literal directly, unlike the Units members, which go through the store.
        /// </summary>
        public string None {
            get {
                return "";
            }
        }
        /// <summary>
        /// Passes the key to the store unchanged and with no checks, so any full key works.
        /// Example: root[new DixTextIdDixDataDataSource().Manual] looks up
        /// "DixData.DataSource.Manual".
        /// </summary>
        public string this[string ids] {
            get {
                return Text.Store[ids];
            }
        }
        /// <summary>
        /// Lets a caller test a key before using the indexer. The answer comes straight from the
        /// store.
        /// </summary>
        public bool Contains(string ids) {
            return Text.Store.Contains(ids);
        }
        /// <summary>
        /// This overload and the next differ only in taking one text class name or a list of them.
        /// Both forward every argument unchanged, so writing the file and the meaning of recurse
        /// belong to the store.
        /// </summary>
        public void WriteXslTextIncludeFile(string xslFileName, string textClass, bool recurse) {
            Text.Store.WriteXslTextIncludeFile(xslFileName, textClass, recurse);
        }
        public void WriteXslTextIncludeFile(string xslFileName, List<string> textClasses, bool recurse) {
            Text.Store.WriteXslTextIncludeFile(xslFileName, textClasses, recurse);
        }
        /// <summary>
        /// Returns the store's result as received, with no filtering or wrapping in this method.
        /// </summary>
        public Dictionary<string, string> GetTextsOfTextClass(string textclass, bool recurse) {
            return Text.Store.GetTextsOfTextClass(textclass, recurse);
        }
        /// <summary>
        /// Inside this class, a member named System hides the System namespace for simple-name
        /// lookup. A qualified name starting with System here would resolve to this field, while
        /// List and Dictionary still resolve through the using directive.
        /// </summary>
        public DixTextDixDataSystem System = new DixTextDixDataSystem();
    }
    /// <summary>
    /// Wraps a root under a member named DixData, so callers write DixData.Units.Bar, which follows
    /// the shape of the key prefix.
    /// </summary>
    internal class DixTextDixDataNamedRoot {
        private static DixTextDixDataNamedRoot m_This;
        public static DixTextDixDataNamedRoot StaticInstance {
            get {
                if (m_This == null) {
                    m_This = new DixTextDixDataNamedRoot();
                }
                return m_This;
            }
        }
        /// <summary>
        /// Built with new rather than taken from DixTextDixDataRoot.StaticInstance. The root
        /// reached through this member is therefore a different object from the root singleton,
        /// though both forward to the same Text.Store.
        /// </summary>
        public DixTextDixDataRoot DixData = new DixTextDixDataRoot();
    }
    /// <summary>
    /// Unlike the Units class, these properties return the key strings themselves, not texts. To
    /// get or check the text, pass a key to the root's indexer or Contains. Each key is
    /// "DixData.DataSource." followed by the property name.
    /// </summary>
    internal class DixTextIdDixDataDataSource {
        internal string ASANet {
            get {
                return "DixData.DataSource.ASANet";
            }
        }
        internal string Autodata {
            get {
                return "DixData.DataSource.Autodata";
            }
        }
        internal string AutodataKrad {
            get {
                return "DixData.DataSource.AutodataKrad";
            }
        }
        internal string BMW {
            get {
                return "DixData.DataSource.BMW";
            }
        }
        internal string Elsa {
            get {
                return "DixData.DataSource.Elsa";
            }
        }
        internal string History {
            get {
                return "DixData.DataSource.History";
            }
        }
        internal string Manual {
            get {
                return "DixData.DataSource.Manual";
            }
        }
        internal string MB {
            get {
                return "DixData.DataSource.MB";
            }
        }
        internal string Measured {
            get {
                return "DixData.DataSource.Measured";
            }
        }
        /// <summary>
        /// Inside this class, the properties named System and Type hide the System namespace and
        /// System.Type for simple-name lookup.
        /// </summary>
        internal string System {
            get {
                return "DixData.DataSource.System";
            }
        }
        internal string Type {
            get {
                return "DixData.DataSource.Type";
            }
        }
        internal string Unknown {
            get {
                return "DixData.DataSource.Unknown";
            }
        }
    }
}

/*
 * Supplies the display texts of the DixData data sources from the shared text store. Each property
 * reads the store under its fixed key on every access and caches nothing, so a change to the store
 * shows on the next read.
 */
namespace TordeRio.Dix.Data.Component.Text {
    /// <summary>
    /// Texts of the DataSource group; each key is "DixData.DataSource." followed by the property name.
    /// </summary>
    internal class DixTextDixDataDataSource {
        internal string ASANet {
            get {
                return Text.Store["DixData.DataSource.ASANet"];
            }
        }
        internal string Autodata {
            get {
                return Text.Store["DixData.DataSource.Autodata"];
            }
        }
        internal string AutodataKrad {
            get {
                return Text.Store["DixData.DataSource.AutodataKrad"];
            }
        }
        internal string BMW {
            get {
                return Text.Store["DixData.DataSource.BMW"];
            }
        }
        internal string Elsa {
            get {
                return Text.Store["DixData.DataSource.Elsa"];
            }
        }
        internal string History {
            get {
                return Text.Store["DixData.DataSource.History"];
            }
        }
        internal string Manual {
            get {
                return Text.Store["DixData.DataSource.Manual"];
            }
        }
        internal string MB {
            get {
                return Text.Store["DixData.DataSource.MB"];
            }
        }
        internal string Measured {
            get {
                return Text.Store["DixData.DataSource.Measured"];
            }
        }
        /// <summary>
        /// Inside this class the names System and Type resolve to these properties. Code added here
        /// that names a type from the System namespace, or System.Type itself, must qualify it with
        /// global::.
        /// </summary>
        internal string System {
            get {
                return Text.Store["DixData.DataSource.System"];
            }
        }
        internal string Type {
            get {
                return Text.Store["DixData.DataSource.Type"];
            }
        }
        /// <summary>
        /// Each key string must match an entry in the text files exactly; the compiler cannot catch
        /// a misspelled key.
        /// </summary>
        internal string Unknown {
            get {
                return Text.Store["DixData.DataSource.Unknown"];
            }
        }
    }
}

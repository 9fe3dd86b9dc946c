/*
 * Provides the IDixText used for text lookups. Store picks one on first access and caches it in a
 * static field: DummyTextStore when DixTools reports design time, otherwise the IDixText from
 * DixGlobalObject.
 */
namespace TordeRio.Dix.Data.Component.Text
{
    using TordeRio.Dix.Interfaces.License;
    using TordeRio.Dix.Interfaces.Language;
    using TordeRio.Dix.Microkernel;

#region Text
    /// <summary>
    /// Text Strings of Dix.
    /// </summary>
    internal class Text
    {
        private static IDixText store;

        public static IDixText Store
        {
            get
            {
                // Chosen once: if the first access happens at design time, the DummyTextStore
                // stays for every later read. If the global instance is null, store stays null and
                // the next access tries again.
                if (store == null)
                {
                    if (TordeRio.Dix.Tools.DixTools.IsDesignTime())
                    {
                        store = new DummyTextStore();
                    }
                    else
                    {
                        store = DixGlobalObject<IDixText>.Instance;
                    }
                }
                return store;
            }
        }
    }
#endregion
}

/*
 * Lazily supplies the shared IDixText. At design time it uses DummyTextStore; otherwise it uses
 * the global instance. The first result is cached for later reads.
 */
using TordeRio.Dix.Interfaces.Language;
using TordeRio.Dix.Microkernel;
using TordeRio.Dix.Tools;


namespace TordeRio.Dix.InstallerApplication.Component.Text
{
    class Text
    {
        static IDixText store;
        public static IDixText Store
        {
            get
            {
                if (store == null)
                {
                    if(DixTools.IsDesignTime())
                    {
                        store = new DummyTextStore();
                    }
                    else
                    {
                        // If the global instance is null, store stays null and the next access
                        // tries again.
                        store = DixGlobalObject<IDixText>.Instance;
                    }
                }
                return store;
            }
        }
    }
}

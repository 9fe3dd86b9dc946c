/*
 * Implemented by objects that refresh their displayed text from the given UpdateTextArgs.
 */
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.Interfaces.Language
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IUpdateText
    {
        void UpdateText(UpdateTextArgs args);
    }
}

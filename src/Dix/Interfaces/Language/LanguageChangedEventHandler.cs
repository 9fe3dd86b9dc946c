/*
 * Delegate for language change events, which carry a DixLanguageChangedEventInfo.
 */
namespace TordeRio.Dix.Interfaces.Language
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public delegate void LanguageChangedEventHandler(object sender, DixLanguageChangedEventInfo e);
}

namespace TordeRio.Dix.Interfaces.Language
{
    /// <summary>
    /// Text lookup that also reports the current language and raises an event when it changes.
    /// </summary>
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixLanguageStore : IDixText
    {
        /// <summary>
        /// Wird aufgerufen, wenn die Sprache gewechselt wird.
        /// </summary>
        event LanguageChangedEventHandler LanguageChanged;

        /// <summary>
        /// Informationen über die aktuelle Sprache.
        /// </summary>
        IDixLanguageInfo CurrentLanguageInfo { get; }

        /// <summary>
        /// Counter, so oft LanguageChanged ausgespielt wurde
        /// Dient zur Optimierung in der (z.B.) aktuelle Entwicklung, so dass man nur in von sich ausgelösten LanguageChanged-Events
        /// aktiv werden muss
        /// </summary>
        int LanguageChangedCounter { get; }
    }
}

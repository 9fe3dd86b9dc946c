namespace TordeRio.Dix.Interfaces.Language
{
    using System;
    using System.Runtime.InteropServices;
    using TordeRio.Dix.Interfaces.Component;

    //---------------------------------------
    /// <summary>
    /// Ids which are used to identify an arbitrary Language, 
    /// if the modules use IDebugProperties for access to GUI properties of the UIElements.
    /// GUID are used in random
    /// These ids have to be configured to be consistant within each module
    /// </summary>
    [ComVisible(false)]
    public class DixLanguageIds
    {
        /// <summary>
        /// Ids. 
        /// </summary>
        public static Guid Ids = new Guid("{278411D5-6AB9-4146-9C7A-C56B11743FB9}");

        /// <summary>
        /// Developer. 
        /// </summary>
        public static Guid Developer = new Guid("{8AE5D4B2-8F15-40a3-9EED-3F541C09AEA9}");

        /// <summary>
        /// Invalid. Used in random
        /// </summary>
        public static Guid Invalid = new Guid("{1DD23A33-1153-4030-9C18-386AC446F41B}");

        /// <summary>
        /// GermanLanguage.
        /// </summary>
        public static Guid German = new Guid("{56407DF9-B289-4a43-B74B-7E30A141A0BF}");

        /// <summary>
        /// EnglishLanguage.
        /// </summary>
        public static Guid English = new Guid("{a5695519-fb9b-45a4-83e7-f032370aa0c0}");

        /// <summary>
        /// JapaneseLanguage.
        /// </summary>
        public static Guid Japanese = new Guid("4C478D43-67F2-4993-B4AF-1E94AE7B6722");

        /// <summary>
        /// ChineseLanguage.
        /// </summary>
        public static Guid Chinese = new Guid("6C75BC64-C8D1-467C-81B1-C3AF085B3DD6");

    };

    /// <summary>
    /// This is the result type of DixLanguageChanged event.
    /// </summary>
    [ComVisible(false)]
    public class DixLanguageChangedEventInfo : EventArgs
    {
        /// <summary>
        /// New language.
        /// </summary>
        public Guid LanguageId = DixLanguageIds.Invalid;

        /// <summary>
        /// Constructor which takes the new language as parameter.
        /// </summary>
        /// <param name="lang">New language.</param>
        public DixLanguageChangedEventInfo(Guid lang)
        {
            LanguageId = lang;
        }
    }
}

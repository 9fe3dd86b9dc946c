using TordeRio.Dix.Tools.Installer.Registry;

namespace TordeRio.Dix.InstallerApplication.Data
{
    class ApplicationDisplayNames
    {
        /// <summary>
        /// The application key also serves as the fallback name.
        /// </summary>
        public static string GetApplicationDisplayName(string app, ApplicationInstallationRegistry appreg = null)
        {
            return GetApplicationDisplayName(app, app, appreg);
        }

        /// <summary>
        /// Liefert den Anzeigenamen einer Anwendung aus der Registry oder aus den Texten.
        /// </summary>
        public static string GetApplicationDisplayName(string app, string defaultName, ApplicationInstallationRegistry appreg = null)
        {
            // Order of precedence: a non-empty registry name, then the text
            // "TelveRixApplication.Applications.<app>", then defaultName. For app "X" with
            // neither, the result is defaultName.
            string displayName = null;
            string textKey = "TelveRixApplication.Applications." + app;

            if (appreg != null)
            {
                string registryName = appreg.ApplicationDisplayName;
                if (!string.IsNullOrEmpty(registryName))
                    displayName = registryName;
            }

            // An empty registry name falls through to the text lookup.
            if (string.IsNullOrEmpty(displayName) && DIX.Text.Contains(textKey))
                displayName = DIX.Text[textKey];

            return displayName ?? defaultName;
        }
    }
}

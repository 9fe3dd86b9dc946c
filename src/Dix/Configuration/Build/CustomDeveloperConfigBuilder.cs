/*
 * Collects the build context's custom parameters whose keys start with the prefix, ignoring case,
 * and strips the prefix. It then splits each remaining key on the class separator and walks or
 * creates one nested element per segment in the developer XML file, setting the innermost
 * element's text. An existing file is loaded and kept; otherwise a new root with Component and
 * Configuration attributes is started. When no parameter matches, no file is read, created or
 * changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using TordeRio.Dix.Configuration.ConfigurationProperties;
using TordeRio.Dix.Interfaces.Builder;
using TordeRio.Dix.Tools;
using TordeRio.TelveRix;

namespace TordeRio.Dix.Configuration.Build
{
    /// <summary>
    /// Puts values from the component's build settings into its developer configuration file
    /// (&lt;component&gt;.Developer.xml) of a package being built. A custom parameter
    /// "DeveloperConfiguration/&lt;property key&gt;=&lt;value&gt;", e.g.
    /// "DeveloperConfiguration/Debug/TraceEnabled=True", sets that property.
    /// </summary>
    internal static class CustomDeveloperConfigBuilder
    {
        private const string ParameterPrefix = "DeveloperConfiguration/";

        public static void InjectCustomDeveloperBuildConfigParameters(IDixBuildContext context, string configurationDirectory, string componentName)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> parameter in new CustomParameters(context.CustomParameters))
            {
                // The indexer overwrites, so when a key repeats, the last value wins; the part
                // after the prefix is compared case-sensitively by the dictionary.
                if (parameter.Key.StartsWith(ParameterPrefix, StringComparison.OrdinalIgnoreCase))
                    values[parameter.Key.Substring(ParameterPrefix.Length)] = parameter.Value;
            }
            // Returning here means the file and its directory are not created for builds without
            // such parameters.
            if (values.Count == 0)
                return;

            string file = Path.Combine(configurationDirectory, componentName + ".Developer.xml");
            XElement root = File.Exists(file)
                ? XElement.Load(file)
                : new XElement(DixConfiguration.DixConfigurationRootElement,
                    new XAttribute("Component", componentName), new XAttribute("Configuration", "Developer"));
            foreach (KeyValuePair<string, string> value in values)
            {
                XElement element = root;
                // Example: "Debug/TraceEnabled" reuses the first existing Debug child or appends
                // one, then does the same for TraceEnabled inside it.
                foreach (string name in value.Key.Split(ConfigurationPropertyDictionary.ClassSeparator))
                {
                    XElement child = element.Element(name);
                    if (child == null)
                    {
                        child = new XElement(name);
                        element.Add(child);
                    }
                    element = child;
                }
                // Setting Value replaces all content of the element, including any child elements
                // it had.
                element.Value = value.Value;
            }
            // The directory may not exist yet when the root was newly created, so it is created
            // just before saving.
            DixDirectory.Create(configurationDirectory);
            root.Save(file);
        }
    }
}

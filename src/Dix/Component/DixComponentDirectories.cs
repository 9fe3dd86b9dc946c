/*
 * Builds every path from one fixed component directory under the application's base directory. The
 * component path is computed once in the constructor; every other path is recomputed on each
 * access through Sub, which appends a separator. Because each result ends with a separator,
 * results can be passed back into Sub as parents. Temp is per user, and the developer folders nest
 * under Developer.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Component;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.Component
{
    /// <summary>
    /// Standard directories of a component: &lt;application directory&gt;\Components\&lt;component name&gt;\
    /// and its subdirectories. Every path ends with a directory separator.
    /// </summary>
    [ComVisible(false)]
    public class DixComponentDirectories : IDixComponentDirectories
    {
        string component;

        public DixComponentDirectories(string componentName)
        {
            // For example, base directory C:\App\ and component Scanner give
            // C:\App\Components\Scanner\, whether or not BaseDirectory ends with a separator.
            component = DixTools.AppendDirectorySeparator(
                Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Components"), componentName));
        }

        /// <summary>
        /// Combines parent and name, then ensures a trailing separator, so Temp and the Developer
        /// subfolders can nest Sub calls.
        /// </summary>
        string Sub(string parent, string name)
        {
            return DixTools.AppendDirectorySeparator(Path.Combine(parent, name));
        }

        public string Component { get { return component; } }
        public string Bin { get { return Sub(Component, "Bin"); } }
        public string Backup { get { return Sub(Component, "Backup"); } }
        public string TextFiles { get { return Sub(Component, "Texts"); } }
        public string ResourceFiles { get { return Sub(Component, "Resources"); } }
        /// <summary>
        /// One folder per Windows user of the process, for example ...\Scanner\Temp\&lt;user
        /// name&gt;\, so users do not share temporary files.
        /// </summary>
        public string Temp { get { return Sub(Sub(Component, "Temp"), Environment.UserName); } }
        public string Databases { get { return Sub(Component, "Databases"); } }
        public string Developer { get { return Sub(Component, "Developer"); } }
        /// <summary>
        /// Packages, Build, Imports and Doc sit under Developer, not directly under Component.
        /// </summary>
        public string Packages { get { return Sub(Developer, "Packages"); } }
        public string Build { get { return Sub(Developer, "Build"); } }
        public string Imports { get { return Sub(Developer, "Imports"); } }
        public string Doc { get { return Sub(Developer, "Documentation"); } }
        public string Configuration { get { return Sub(Component, "Configuration"); } }
        public string Settings { get { return Sub(Component, "Settings"); } }
        public string Drivers { get { return Sub(Component, "Drivers"); } }
        public string Firmware { get { return Sub(Component, "Firmware"); } }
        public string ComponentData { get { return Sub(Component, "Data"); } }
    }
}

/*
 * Holds process-wide static settings for the installer application: the TelveRix version, the
 * interactive flag, a lazily created command line, fixed executable names, and helpers that build
 * paths. Directories and SpecialInstaller return whatever InstallerFactory supplies, asked on
 * every access, with nothing cached here. TelveRixInfoFile starts empty, and
 * GetInstallationSourceSubDirectory needs it set to a file path beforehand.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TordeRio.Dix.InstallerApplication.Special;
using TordeRio.Dix.InstallerApplicationCommon;
using System.Xml.Linq;
using System.Xml.XPath;
using TordeRio.Dix.Tools;

namespace TordeRio.Dix.InstallerApplication
{
    class Globals
    {
        public static bool ApplicationDirectoryWithNoVersionNumberSupportEnabled = true; // if temporary changed, the absolut symbolic link of the old install location must be removed, otherwise START.EXE uses the old version

        public static Version TelveRixVersion
        {
            get { return telveRixVersion; }
            set { telveRixVersion = value; }
        }

        /// <summary>
        /// This placeholder version applies until a caller assigns TelveRixVersion; the version
        /// check compares against whatever value is set.
        /// </summary>
        private static Version telveRixVersion = new Version(9, 99, 99999, 0);

        public static bool UserInteractive
        {
            get { return userInteractive; }
            set { userInteractive = value; }
        }

        /// <summary>
        /// Each read calls the factory again; this class keeps no reference.
        /// </summary>
        internal static SpecialDirectoriesBase Directories
        {
            get { return InstallerFactory.GetSpecialDirectories(); }
        }

        public static string TelveRixExeName
        {
            get
            {
                return "TelveRix.exe";
            }
        }

        public static String DixBootstrapInstallerExeName
        {
            get
            {
                return "DixBootstrapInstaller.exe";
            }
        }

        private static bool userInteractive = Environment.UserInteractive;

        #region Command line
        private static TelveRixCommandLine commandLine = null;
        /// <summary>
        /// The instance is built on first access and reused afterwards, so every caller shares one
        /// set of option handles.
        /// </summary>
        public static TelveRixCommandLine CommandLine
        {
            get
            {
                if (commandLine == null)
                {
                    commandLine = new TelveRixCommandLine();
                }
                return commandLine;
            }
        }
        #endregion

        #region Masseinheit - Text - Layout

        /// <summary>
        /// Font-based scaling makes forms resize with the system font instead of the screen DPI.
        /// </summary>
        public static void SetAutoScaleParameters(System.Windows.Forms.Form form)
        {
            form.AutoScaleMode = AutoScaleMode.Font;
        }

        public static void SetAutoScaleParameters(System.Windows.Forms.UserControl form)
        {
            form.AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion

        #region Bild

        public static void SetPanelBackgroundImage(System.Windows.Forms.Panel panel)
        {
            panel.BackgroundImage = SpecialInstaller.Logo;
        }

        #endregion

        public static string GetApplicationExeName(string appName)
        {
            // For example, "Foo" gives "TordeRio.Dix.FooMain.exe".
            return "TordeRio.Dix." + appName + "Main" + ".exe";
        }

        public static String AddExeExtension(string appName)
        {
            // The check ignores case, so "App.EXE" comes back unchanged, while "App" becomes
            // "App.exe".
            if (!appName.EndsWith(".exe", StringComparison.InvariantCultureIgnoreCase))
            {
                return appName + (".exe");
            }
            return appName;
        }

        public static String GetTelveRixTempPath()
        {
            // For example, a temp path of "C:\Temp" yields "C:\Temp\TelveRix\", with the trailing
            // backslash written literally.
            return DixTools.AppendDirectorySeparator(Path.GetTempPath()) + "TelveRix\\";
        }

        public static SpecialInstallerBase SpecialInstaller
        {
            get { return InstallerFactory.GetSpecialInstaller(); }
        }

        public static string GetInstallationSourceSubDirectory(String subdir)
        {
            // Resolves subdir against the parent of the info file's folder. For example,
            // "D:\Setup\Bin\info.xml" with subdir "Data" gives "D:\Setup\Data\", with the ".."
            // collapsed by GetFullPath.
            return DixTools.AppendDirectorySeparator(Path.GetFullPath(DixTools.AppendDirectorySeparator(Path.GetDirectoryName(TelveRixInfoFile)) + "..\\" + subdir));
        }

        #region TelveRixInfo

        public static String GetDefaultTelveRixInfoPath()
        {
            // Looks for the info file one folder above the entry assembly, not the executing
            // assembly, so the result depends on which executable started the process.
            string defaultTelveRixInfoFile = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + Path.DirectorySeparatorChar + ".." + Path.DirectorySeparatorChar + TelveRixInfo.TelveRixInfoFileName);
            return Path.GetFullPath(defaultTelveRixInfoFile);
        }

        /// <summary>
        /// Stays empty until something assigns it; GetInstallationSourceSubDirectory reads it.
        /// </summary>
        public static String TelveRixInfoFile = "";
        public static XElement TelveRixInfoRoot = null;
        #endregion

    }
}

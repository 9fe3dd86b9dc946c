/*
 * Records the running build's version in an XML file next to the executable, and checks it against
 * the copy of that file in the developer server's tools area. CheckDixToolVersion always writes
 * the local file first. It then compares versions only when the exe runs from the projects'
 * DixTools folder and a developer server directory is known. CopyApplicationToDeveloperServer
 * publishes the whole executable folder, with that freshly written file included, to the same
 * server folder that the check reads. Both sides take their version string from
 * Globals.TelveRixVersion.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using TordeRio.Dix.InstallerApplication.Special;
using TordeRio.Dix.InstallerApplication.Tools;
using TordeRio.Dix.Serializer;
using TordeRio.Dix.Tools;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TordeRio.Dix.InstallerApplication
{
    [XmlRoot(ElementName = "DixToolApplication")]
    [ComVisible(false)]
    public class DixToolApplicationXml
    {
        /// <summary>
        /// WriteDixToolApplicationXml always overwrites this with ApplicationVersion, so this
        /// default shows only in instances filled in some other way.
        /// </summary>
        public String Version = "2.0.5.0";

        /// <summary>
        /// One shared serializer instance is used both to write the local file and to read the
        /// server's copy.
        /// </summary>
        public static DixSerializer<DixToolApplicationXml> Serializer = new DixSerializer<DixToolApplicationXml>();
    }

    class DixToolApplication
    {
        public const String DixToolApplicationXmlName = "DixToolApplication.xml";
        public static readonly String ApplicationName = "TelveRix";

        static public Version ApplicationVersion
        {
            get { return Globals.TelveRixVersion; }
        }

        static private String GetExecutingDir()
        {
            return DixTools.AppendDirectorySeparator(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        }

        static private String GetDeveloperServerToolsDir()
        {
            String developerToolsDir = DixProject.GetDeveloperServerDSSToolsDir(null);
            // An empty string means no developer server is available, and callers treat it as
            // "skip".
            if (developerToolsDir.Length == 0)
            {
                return "";
            }
            // For example, "X:\Tools" becomes "X:\Tools\TelveRix\".
            developerToolsDir = Path.Combine(developerToolsDir, ApplicationName);
            developerToolsDir = DixTools.AppendDirectorySeparator(developerToolsDir);
            return developerToolsDir;
        }

        static private void WriteDixToolApplicationXml(String xmlFileName)
        {
            // The file goes into the executable's own folder, so the folder copy in
            // CopyApplicationToDeveloperServer carries it to the server.
            String filename = GetExecutingDir() + xmlFileName;
            DixToolApplicationXml toolApplicationXml = new DixToolApplicationXml();
            toolApplicationXml.Version = ApplicationVersion.ToString();
            DixToolApplicationXml.Serializer.ToXmlFile(toolApplicationXml, filename);
        }

        static private bool IsVersionCheckEnabled()
        {
            // Enabled only when this exe runs from the projects directory plus
            // "Tools\DixTools\TelveRix"; the comparison ignores case, and both sides end in a
            // directory separator.
            return DixTools.AppendDirectorySeparator(DixProject.GetProjectsDirectory() + "Tools\\DixTools\\" + ApplicationName).Replace('\\', Path.DirectorySeparatorChar).ToLower() == GetExecutingDir().ToLower();
        }

        /// <summary>
        /// Returns false only when the server's version file is missing or its version text
        /// differs, and shows a message in both cases. Every other path returns true.
        /// </summary>
        static public bool CheckDixToolVersion()  // checks the 'update' of the calling application
        {
            WriteDixToolApplicationXml(DixToolApplicationXmlName);
            if (!IsVersionCheckEnabled())
            {
                return true;  //  No check done, if not called from DixTools directory (.Net, Debugging, etc.)
            }

            String deverloperToolsDir = GetDeveloperServerToolsDir();
            if (deverloperToolsDir.Length == 0)
            {
                return true;  // No version-check is possible
            }

            String deverloperServerDixToolVerionXmlFileName = deverloperToolsDir + DixToolApplicationXmlName;
            if (!File.Exists(deverloperServerDixToolVerionXmlFileName))
            {
                String message = String.Format("The version file '{0}' of the DixTools application '{1}' is missing!", deverloperServerDixToolVerionXmlFileName, ApplicationName);
                TelveRixMessageBox.Show(message, "ERROR");
                return false;
            }

            DixToolApplicationXml toolApplicationXml = DixToolApplicationXml.Serializer.FromXmlFile(deverloperServerDixToolVerionXmlFileName);
            if (toolApplicationXml.Version != ApplicationVersion.ToString())
            {
                String message = String.Format("A new version '{0}' of the '{1}' application (current version = '{2}') is available!", toolApplicationXml.Version, ApplicationName, ApplicationVersion.ToString());
                message += String.Format("\nPlease click OK and Update your DixTools!");
                TelveRixMessageBox.Show(message, "ERROR");
                return false;
            }
            return true;
        }

        static public void CopyApplicationToDeveloperServer()
        {
            String deverloperToolsAreaDir = GetDeveloperServerToolsDir();
            if (deverloperToolsAreaDir.Length == 0)
            {
                Trace.WriteLine("ERROR: Cannot copy application to developer server! No developer server available", "TelveRix");
            }
            else
            {
                String exeDir = GetExecutingDir();
                // Writing the file before the copy means the server copy records this build's
                // version, which later checks on other machines compare against.
                WriteDixToolApplicationXml(DixToolApplicationXmlName);

                // Deleting and recreating the folder first keeps stale files from earlier builds
                // out of the published copy.
                DixDirectory.Delete(deverloperToolsAreaDir);
                DixDirectory.Create(deverloperToolsAreaDir);
                DixDirectory.Copy(exeDir, deverloperToolsAreaDir);
                // Debug symbol files and Visual Studio host files are stripped from the published
                // copy only; the local folder keeps them.
                DixDirectory.DeleteFiles(deverloperToolsAreaDir, "*.pdb");
                DixDirectory.DeleteFiles(deverloperToolsAreaDir, "*.vshost.exe");
                DixDirectory.DeleteFiles(deverloperToolsAreaDir, "*.vshost.exe.manifest");
            }
        }
    }
}

/*
 * Registers a file extension with the Windows shell by writing keys under HKEY_CLASSES_ROOT.
 * CreateFileAssociation derives a file type name from the extension and deletes any earlier keys
 * for both. It then calls the private helpers in an order where each later helper opens keys that
 * an earlier one created. Apart from the removal step, registry failures propagate to the caller.
 */
using System;
using Microsoft.Win32;

namespace TordeRio.Dix.Tools
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FileAssociation {
        private static void SetFileType(string extension, string fileType) {
            RegistryKey key = Registry.ClassesRoot;
            RegistryKey subkey = key.CreateSubKey(extension);
            subkey.SetValue("", fileType);
            subkey.Flush();
            subkey.Close();
            key.Flush();
            key.Close();
        }

        /// <summary>
        /// DeleteSubKeyTree with false does not throw for a missing key, and any other failure is
        /// swallowed here, so a first-time registration still proceeds.
        /// </summary>
        private static void RemoveFileType(string extension, string fileType) {
            try {
                RegistryKey key = Registry.ClassesRoot;
                key.DeleteSubKeyTree(extension, false);
                key.DeleteSubKeyTree(fileType, false);
                key.Flush();
            } catch { }
        }

        private static void SetFileDescription(string fileType, string description) {
            RegistryKey key = Registry.ClassesRoot.CreateSubKey(fileType);
            key.SetValue("", description);
            key.Flush();
            key.Close();
        }

        /// <summary>
        /// OpenSubKey returns null if the file type key does not exist, so SetFileDescription must
        /// have created it first.
        /// </summary>
        private static void AddAction(string fileType, string verb, string actionDescription) {
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(fileType, true).CreateSubKey("Shell").CreateSubKey(verb);
            key.SetValue("", actionDescription);
            key.Flush();
            key.Close();
        }

        private static void SetExtensionCommandLine(string command, string fileType, string commandLine, string name) {
            // Every level above Command is opened rather than created, so AddAction must already
            // have made the Shell key and the verb key.
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(fileType, true).OpenSubKey("Shell", true).OpenSubKey(command, true).CreateSubKey("Command");
            key.SetValue(name, commandLine);
            key.Flush();
            key.Close();
        }

        /// <summary>
        /// The default value of the Shell key names the verb the shell runs when the file is
        /// opened, so this call must come after AddAction.
        /// </summary>
        private static void SetDefaultAction(string fileType, string verb) {
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(fileType, true).OpenSubKey("Shell", true);
            key.SetValue("", verb);
            key.Flush();
            key.Close();
        }

        private static void SetDefaultIcon(string fileType, string icon) {
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(fileType, true).CreateSubKey("DefaultIcon");
            key.SetValue("", icon);
            key.Flush();
            key.Close();
        }

        public static void CreateFileAssociation(string ext,
          string fileDescription,
          string exeFile,
          string actionDescription,
          string iconFile) {
            if (!ext.StartsWith(".")) {
                ext = "." + ext;
            }

            // For "log" or ".log", ext becomes ".log" and fileType becomes "logDixFile".
            string fileType = ext.Substring(1) + "DixFile";

            // remove any existing association registry keys
            RemoveFileType(ext, fileType);

            // set fileType for extension
            SetFileType(ext, fileType);

            // set fileType description
            SetFileDescription(fileType, fileDescription);

            // The verb key name, e.g. "logDixFileAction", serves both as the action key under
            // Shell and as the default action.
            string fileCommand = fileType + "Action";

            // set fileType action
            AddAction(fileType, fileCommand, actionDescription);

            // set command line for command
            // launch application with command line
            string commandLine = "\"" + exeFile + "\"  \"%1\"";
            // The command line quotes the executable and %1, which the shell replaces with the
            // opened file's path, so paths containing spaces stay whole. It is stored as the
            // default value of the Command key.
            SetExtensionCommandLine(fileCommand, fileType, commandLine, "");

            // set fileCommand to be default for fileType
            SetDefaultAction(fileType, fileCommand);

            // set DefaultIcon for fileType
            SetDefaultIcon(fileType, iconFile);
        }
    }
}

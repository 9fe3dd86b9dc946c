/*
 * Folder helpers built on System.IO. Create and Copy make folders as they need them. Delete
 * removes a whole tree, and DeleteFiles removes the matching files of one folder through
 * DixFile.Delete. Delete and DeleteFiles return quietly when the folder is absent. Copy calls
 * itself for each subfolder and relies on Create at every level.
 */
using System.IO;

namespace TordeRio.Dix.Tools
{
    /// <summary>
    /// Directory helpers; Create makes the parents too, Delete tolerates a missing folder.
    /// </summary>
    public static class DixDirectory
    {
        public static void Create(string directory)
        {
            // CreateDirectory makes every missing parent and does nothing when the folder already
            // exists.
            Directory.CreateDirectory(directory);
        }

        public static void Delete(string directory)
        {
            if (!Directory.Exists(directory))
            {
                return;
            }
            // Directory.Delete with recursion fails on read-only files, so every file at any depth
            // is reset to Normal attributes first; the attributes of folders are left as they are.
            foreach (string file in Directory.GetFiles(directory, "*", SearchOption.AllDirectories))
            {
                File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(directory, true);
        }

        /// <summary>
        /// Copies the content of sourceDirectory recursively into destinationDirectory, creating it
        /// and overwriting files that are there.
        /// </summary>
        public static void Copy(string sourceDirectory, string destinationDirectory)
        {
            Create(destinationDirectory);
            foreach (string file in Directory.GetFiles(sourceDirectory))
            {
                File.Copy(file, Path.Combine(destinationDirectory, Path.GetFileName(file)), true);
            }
            foreach (string subDirectory in Directory.GetDirectories(sourceDirectory))
            {
                // Each subfolder keeps its name under the destination, so src\a is copied to
                // dest\a and its own subfolders follow the same way.
                Copy(subDirectory, Path.Combine(destinationDirectory, Path.GetFileName(subDirectory)));
            }
        }

        public static void DeleteFiles(string directory, string searchPattern)
        {
            if (!Directory.Exists(directory))
            {
                return;
            }
            // Only the top folder is searched, not its subfolders; each match goes through
            // DixFile.Delete, which clears the attributes so read-only files are removed too.
            foreach (string file in Directory.GetFiles(directory, searchPattern))
            {
                DixFile.Delete(file);
            }
        }
    }
}

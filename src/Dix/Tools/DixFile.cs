/*
 * Thin wrappers over System.IO.File for deleting, reading, writing and copying files. Delete and
 * Copy add steps the plain calls lack: Delete clears attributes before deleting, and Copy creates
 * the target folder before copying.
 */
using System.IO;
using System.Text;

namespace TordeRio.Dix.Tools
{
    /// <summary>
    /// File helpers; Delete tolerates a missing file.
    /// </summary>
    public static class DixFile
    {
        public static void Delete(string file)
        {
            if (File.Exists(file))
            {
                // File.Delete refuses read-only files, so the attributes are reset first.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }
        }

        public static byte[] GetAsBytes(string file)
        {
            return File.ReadAllBytes(file);
        }

        public static string GetAsString(string file)
        {
            // UTF-8 is used when the file has no byte order mark; a byte order mark of another
            // encoding in the file still wins.
            return File.ReadAllText(file, Encoding.UTF8);
        }

        public static void SaveToFile(byte[] data, string file)
        {
            File.WriteAllBytes(file, data);
        }

        public static void SaveToFile(System.Collections.Specialized.StringCollection lines, string file)
        {
            File.WriteAllLines(file, System.Linq.Enumerable.Cast<string>(lines));
        }

        public static void SaveToFile(Stream data, string file)
        {
            // File.Create replaces an existing file, and the data is copied from the stream's
            // current position onward.
            using (FileStream fs = File.Create(file))
            {
                data.CopyTo(fs);
            }
        }

        public static void Copy(string sourceFile, string destinationFile)
        {
            // GetFullPath resolves a relative target against the current directory, so
            // GetDirectoryName yields a folder even for a bare file name.
            DixDirectory.Create(Path.GetDirectoryName(Path.GetFullPath(destinationFile)));
            File.Copy(sourceFile, destinationFile, true);
        }
    }
}

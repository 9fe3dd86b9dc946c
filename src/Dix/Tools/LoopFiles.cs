using System.IO;

namespace TordeRio.Dix.Tools
{
    /// <summary>
    /// <para>
    /// Class holds helpers to scann for files
    /// with defined file type under a given directory.
    /// </para>
    /// <para>
    /// The scanning is done recursivly.
    /// The callback handles the action with the file found:
    /// IFileVisitor.Visit(file).
    /// </para>
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class LoopFiles : IFileVisitor {
        private IFileVisitor Visitor;
        public int FileCount;

        public LoopFiles(IFileVisitor visitor) {
            Visitor = visitor;
            FileCount = 0;
        }

        private void VisitIntern(string path, string pattern) {
            if (Visitor == null) {
                return;
            }

            // Files are read before recursing, but they are visited only after all subfolders, so
            // files in deeper folders are reported first.
            string[] files = Directory.GetFiles(path, pattern);

            // Subfolders always use "*", so the pattern filters file names only.
            string[] dirs = Directory.GetDirectories(path, "*");
            foreach (string subDirectory in dirs) {
                VisitIntern(subDirectory, pattern);
            }

            foreach (string file in files) {
                FileCount++;
                Visitor.Visit(file);
            }
        }

        /// <summary>
        /// Scan for files and call visitor for each one.
        /// </summary>
        /// <param name="path">directory where file scan is performed recursively</param>
        /// <param name="pattern">file pattern e.g. "*.txt"</param>
        public void Visit(string path, string pattern) {
            // The count restarts with each scan, so it covers only the latest call.
            FileCount = 0;
            VisitIntern(path, pattern);
        }

        /// <summary>
        /// Count files in given folder and all subfolders for pattern.
        /// </summary>
        /// <param name="path">directory where file scan is performed recursively</param>
        /// <param name="pattern">file pattern e.g. "*.txt"</param>
        /// <returns>number of files found</returns>
        public int Count(string path, string pattern) {
            // A nested collector uses this object as its visitor. Each file therefore increments
            // both the collector's count and this instance's FileCount.
            LoopFiles collector = new LoopFiles(this);
            collector.Visit(path, pattern);
            return collector.FileCount;
        }

        void IFileVisitor.Visit(string file) {
            FileCount++;
        }
    }
}

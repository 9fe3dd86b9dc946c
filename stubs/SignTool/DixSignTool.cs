// Stand-in for the maker's code-signing tool TordeRio.Dix.SignTool (not part of the project). Its
// signing certificate and key are not available, so no file can be signed: Sign checks the file
// and reports failure (1), or 2 when the file does not exist.
using System.Diagnostics;
using System.IO;

namespace TordeRio.Dix.SignTool
{
    class DixSignTool
    {
        public int Sign(string file)
        {
            if (!File.Exists(file))
            {
                Trace.WriteLine("DixSignTool: file not found: " + file, "DixSignTool");
                return 2;
            }
            Trace.WriteLine("DixSignTool: no signing certificate available, not signed: " + file, "DixSignTool");
            return 1;
        }
    }
}

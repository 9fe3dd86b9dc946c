/*
 * Entry point of the application: Start takes the command-line arguments and returns an int
 * result.
 */
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Main
{
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixMain
    {
        int Start(string[] args);
    }
}

/*
 * Registers a COM DLL by running regsvr32 silently with the path in quotes, blocking until that
 * process exits.
 */
using System.Diagnostics;

namespace TordeRio.Dix.InstallerApplication.COM
{
  internal class COM
  {
    public static void RegisterDll(string comDll)
    {
      Process myProc = new Process();
      myProc.StartInfo.FileName = "regsvr32.exe";
      myProc.StartInfo.Arguments = "\"" + comDll + "\" /s";
      myProc.StartInfo.CreateNoWindow = true;
      myProc.Start();
      myProc.WaitForExit();
    }
  }
}

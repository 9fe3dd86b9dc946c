// Stand-in for an application's own installer/uninstaller (the exe a DixApplicationInfo.xml names as
// ApplicationInstallerExeFileName / ApplicationDeinstallerExeFileName). TelveRix starts it as
//   ApplicationInstaller.exe -install "<temp>\DixApplicationInstallerInfo.xml"
//   ApplicationInstaller.exe -deinstall "<temp>\DixApplicationInstallerInfo.xml"
// and reads its exit code (0 = success). From the XML it uses InstallationSourceDirectory and
// InstallationDestinationDirectory: -install copies the source folder into the destination and
// lists the copied files in the destination; -deinstall removes the listed files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ApplicationInstaller
{
    static class Program
    {
        const string InstalledFilesList = "ApplicationInstaller.installed.txt";

        static int Main(string[] args)
        {
            if (args.Length != 2 || (args[0] != "-install" && args[0] != "-deinstall"))
            {
                Console.Error.WriteLine("Use: ApplicationInstaller -install|-deinstall <DixApplicationInstallerInfo.xml>");
                return 1;
            }
            try
            {
                XElement info = XDocument.Load(args[1]).Root;
                string source = (string)info.Element("InstallationSourceDirectory") ?? "";
                string destination = (string)info.Element("InstallationDestinationDirectory") ?? "";
                if (destination.Length == 0)
                {
                    Console.Error.WriteLine("InstallationDestinationDirectory missing in " + args[1]);
                    return 2;
                }
                if (args[0] == "-install")
                {
                    Install(source, destination);
                }
                else
                {
                    Deinstall(destination);
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return 3;
            }
        }

        static void Install(string source, string destination)
        {
            List<string> copied = new List<string>();
            Directory.CreateDirectory(destination);
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string relative = file.Substring(source.Length).TrimStart('\\', '/');
                string target = Path.Combine(destination, relative);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
                copied.Add(relative);
            }
            File.WriteAllLines(Path.Combine(destination, InstalledFilesList), copied);
            Console.WriteLine("Installed " + copied.Count + " files from " + source + " to " + destination);
        }

        static void Deinstall(string destination)
        {
            string list = Path.Combine(destination, InstalledFilesList);
            if (!File.Exists(list))
            {
                Console.WriteLine("Nothing installed in " + destination);
                return;
            }
            int removed = 0;
            foreach (string relative in File.ReadAllLines(list).Where(l => l.Length > 0))
            {
                try
                {
                    File.Delete(Path.Combine(destination, relative));
                    removed++;
                }
                catch (Exception e)
                {
                    // the running exe itself cannot be removed on Windows; the caller deletes the folder
                    Console.WriteLine("Not removed: " + relative + " (" + e.Message + ")");
                }
            }
            File.Delete(list);
            Console.WriteLine("Removed " + removed + " files from " + destination);
        }
    }
}

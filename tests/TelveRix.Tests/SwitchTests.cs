/*
 * Tests that drive the command-line switches through Program.Run in-process, always with
 * -userinteractive=false. One test also launches TelveRix.exe under mono as a separate process.
 * Each instance works in a fresh temp folder and under a random application name. Dispose stops
 * the trace listener, resets the shared CustomInstallerContext, deletes the application's registry
 * tree and removes the folder. Helpers compile extension dlls and small executables with CodeDom
 * at run time and mark applications as installed, so the switches meet real files and registry
 * values. Most tests compare the exit code with a TelveRixApplicationErrorCodes value, where 0
 * means success.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.CSharp;
using Microsoft.Win32;
using TordeRio.Dix.Application;
using TordeRio.Dix.InstallerApplication;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Special.CustomInstaller;
using TordeRio.Dix.InstallerApplicationCommon;
using TordeRio.Dix.Interfaces.ApplicationExtension;
using TordeRio.Dix.Log;
using TordeRio.Dix.Tools.Installer.Registry;
using Xunit;

namespace TelveRix.Tests
{
    /// <summary>
    /// The switches through Program.Run on folders, dlls and parameter XMLs made in a temp folder.
    /// </summary>
    public class SwitchTests : IDisposable
    {
        /// <summary>
        /// Registry parent of the application keys; an application's tree is DixKey + app.
        /// </summary>
        const string DixKey = @"SOFTWARE\TordeRio\Dix\";
        /// <summary>
        /// The trailing separator lets paths be built by plain concatenation, as in dir +
        /// "Parameters.xml".
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "SwitchTests" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly string app = "SwitchTestApp" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public SwitchTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The trace listener is static; stopping it ends its logging before the folder is
            // deleted.
            DixTraceListener.Stop();
            // The current context is static; a fresh one keeps state from this test's runs out of
            // the next test.
            CustomInstallerContext.Current = new CustomInstallerContext();
            Registry.LocalMachine.DeleteSubKeyTree(DixKey + app, false);
            Directory.Delete(dir, true);
        }

        static int Run(params string[] args)
        {
            // Every run is non-interactive so no form waits for input; the test's own arguments
            // follow this prefix.
            return Program.Run(new[] { "-userinteractive=false" }.Concat(args).ToArray());
        }

        static string Compile(string file, string source)
        {
            // References System.dll and the interfaces assembly so the source can implement
            // IApplicationExtension; the second argument is the output path.
            CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", typeof(IApplicationExtension).Assembly.Location }, file);
            // A name ending in .exe makes an executable with Main; any other name makes a library.
            parameters.GenerateExecutable = file.EndsWith(".exe");
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
            // On failure the assertion message lists every compiler error, one per line.
            Assert.False(results.Errors.HasErrors, string.Join("\n", results.Errors.Cast<CompilerError>()));
            return file;
        }

        string CompileExtension(string className, string extendedApplication, bool implementsInterface)
        {
            string source = "using System.Collections.Generic; using TordeRio.Dix.Interfaces.ApplicationExtension; namespace SwitchTests { public class " + className
                + (implementsInterface ? " : IApplicationExtension" : "") + " {"
                + " public string ApplicationExtensionName { get { return \"SwitchTestExtension\"; } }"
                + " public string ApplicationExtensionDisplayName { get { return \"Switch test extension\"; } }"
                + " public string ApplicationExtensionVersion { get { return \"1.2.0.0\"; } }"
                + " public string ApplicationExtensionInterfaceVersion { get { return \"1.0\"; } }"
                + " public string ExtendedApplicationName { get { return \"" + extendedApplication + "\"; } }"
                + " public object GetSupportedInterface(string name) { return null; }"
                + " public string XmlAutostartCommand { get { return \"\"; } }"
                + " public Dictionary<string, string> ApplicationExtensionProperties { get { return new Dictionary<string, string>(); } }"
                + " public void ApplicationShutdown() { } } }";
            // The class name is part of the file name, so each dll compiled in one test gets its
            // own file.
            return Compile(dir + "SwitchTests." + className + ".dll", source);
        }

        /// <summary>
        /// Writes the two values an installed record needs: a version and the Installed status.
        /// </summary>
        void MarkInstalled(string application)
        {
            ApplicationInstallationRegistry appReg = new ApplicationInstallationRegistry(application);
            appReg.InstalledVersion = new Version(1, 0, 0, 0);
            appReg.InstallationStatus = InstallationStatusValue.Installed;
            appReg.Close();
        }

        [Fact]
        public void InstallToDixToolsPublishesTheExeFolderWithItsVersion()
        {
            // -installtodixtools publishes into the folder named by this variable; it is reset in
            // finally so no other test sees it.
            Environment.SetEnvironmentVariable("DIX_DEVELOPER_TOOLS_DIR", dir);
            try
            {
                Assert.Equal(0, Run("-installtodixtools"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("DIX_DEVELOPER_TOOLS_DIR", null);
            }
            // The switch publishes into a TelveRix subfolder of the tools folder.
            string published = dir + "TelveRix" + Path.DirectorySeparatorChar;
            Assert.True(File.Exists(published + "TelveRix.exe"));
            // Debug symbol files are not published.
            Assert.Empty(Directory.GetFiles(published, "*.pdb"));
            // The published tool XML's Version element holds the running TelveRix version.
            Assert.Equal(Globals.TelveRixVersion.ToString(), XElement.Load(published + DixToolApplication.DixToolApplicationXmlName).Element("Version").Value);
        }

        [Fact]
        public void ApplicationExtensionIsRegisteredAndUnregistered()
        {
            // Registration checks that the extended application is installed, so this app is
            // marked installed first.
            MarkInstalled(app);
            string dll = CompileExtension("Extension" + app, app, true);
            // The registration lives below the extended application's key, named by the
            // extension's ApplicationExtensionName.
            string key = DixKey + app + @"\ApplicationExtensions\SwitchTestExtension";

            Assert.Equal(0, Run("-registerae=" + dll));
            using (RegistryKey registration = Registry.LocalMachine.OpenSubKey(key))
            {
                // Registration stores the dll path and the version the extension reports.
                Assert.Equal(dll, registration.GetValue("DllFile"));
                Assert.Equal("1.2.0.0", registration.GetValue("Version"));
            }

            Assert.Equal(0, Run("-unregisterae=" + dll));
            Assert.Null(Registry.LocalMachine.OpenSubKey(key));
            // Unregistering a second time fails with its own code once the key is gone.
            Assert.Equal((int)TelveRixApplicationErrorCodes.CouldNotUnregisterApplicationExtension, Run("-unregisterae=" + dll));
        }

        [Fact]
        public void ApplicationExtensionChecksFailInTheirOrder()
        {
            // The cases run from earlier checks to later ones: missing value, then a name not
            // ending in .dll, then a missing file, then an assembly without an extension class,
            // then a class not implementing the interface, then an extended application that is
            // not installed.
            Assert.Equal((int)TelveRixApplicationErrorCodes.ERR_REGISTER_APPLICATION_EXTENSION_DLLFILE_MISSING, Run("-registerae"));
            Assert.Equal((int)TelveRixApplicationErrorCodes.ApplicationExtensionDllNameInvalid, Run("-registerae=" + dir + "Extension.txt"));
            // Unregister goes through the same file check: Missing.dll has a valid name but was
            // never created.
            Assert.Equal((int)TelveRixApplicationErrorCodes.ApplicationExtensionDllNotFound, Run("-unregisterae=" + dir + "Missing.dll"));
            string other = Compile(dir + "SwitchTests.Other.dll", "namespace SwitchTests { public class Another { } }");
            // A valid assembly with no extension class in it.
            Assert.Equal((int)TelveRixApplicationErrorCodes.CouldNotCreateApplicationExtensionObject, Run("-registerae=" + other));
            string notExtension = CompileExtension("NotExtension" + app, app, false);
            Assert.Equal((int)TelveRixApplicationErrorCodes.ApplicationExtensionDoesNotImplementIApplicationExtension, Run("-registerae=" + notExtension));
            string notInstalled = CompileExtension("NotInstalled" + app, app, true);
            // Same class shape as a working extension, but app is never marked installed in this
            // test.
            Assert.Equal((int)TelveRixApplicationErrorCodes.ApplicationExtensionApplicationIsNotValid, Run("-registerae=" + notInstalled));
        }

        [Fact]
        public void BootstrapInstallRunsTheBootstrapInstallerFromTheTempFolderWithTheValue()
        {
            // The expected flow is that the installer beside the running assembly is copied into
            // the temp TelveRix folder and the copy is run.
            string exeDir = Path.GetDirectoryName(typeof(Program).Assembly.Location) + Path.DirectorySeparatorChar;
            string tempDir = Path.Combine(Path.GetTempPath(), "TelveRix") + Path.DirectorySeparatorChar;
            // A fake installer that writes its first argument to a .txt file beside its own
            // location and exits with 3.
            Compile(exeDir + Globals.DixBootstrapInstallerExeName,
                "class P { static int Main(string[] a) { System.IO.File.WriteAllText(System.Reflection.Assembly.GetEntryAssembly().Location + \".txt\", a[0]); return 3; } }");
            try
            {
                // The installer's exit code 3 is passed through as Run's result.
                Assert.Equal(3, Run("-bootstrapinstall=" + dir + "Setup"));
                // The .txt file in the temp folder shows that the copy there ran, and that it got
                // the -bootstrapinstall value as its argument.
                Assert.Equal(dir + "Setup", File.ReadAllText(tempDir + Globals.DixBootstrapInstallerExeName + ".txt"));
                // gone from beside TelveRix.exe: the copy in the temp folder is not run
                File.Delete(exeDir + Globals.DixBootstrapInstallerExeName);
                // With no source beside the assembly to copy, the run ends with ERR_EXCEPTION.
                Assert.Equal((int)TelveRixApplicationErrorCodes.ERR_EXCEPTION, Run("-bootstrapinstall=" + dir + "Setup"));
            }
            finally
            {
                // Deletes from the temp folder every name found in the exe folder, plus the .txt;
                // File.Delete does nothing for names that are not there.
                foreach (string file in Directory.GetFiles(exeDir).Select(Path.GetFileName).Concat(new[] { Globals.DixBootstrapInstallerExeName + ".txt" }))
                {
                    File.Delete(tempDir + file);
                }
                File.Delete(exeDir + Globals.DixBootstrapInstallerExeName);
            }
        }

        void AddApplication(TelveRixInfo info, string name, string version)
        {
            // Builds dir\Applications\<name>\ with an application info XML and a copy of
            // ApplicationInstaller.exe, which serves as both installer and deinstaller.
            string appDir = dir + "Applications" + Path.DirectorySeparatorChar + name + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(appDir);
            DixApplicationInfo appInfo = new DixApplicationInfo { ApplicationName = name, ApplicationVersion = version, ApplicationDisplayName = name + " display",
                ApplicationInstallerExeFileName = "ApplicationInstaller.exe", ApplicationDeinstallerExeFileName = "ApplicationInstaller.exe", RequiredCoreVersion = "2.0.0.0" };
            DixApplicationInfo.Serializer.ToXmlFile(appInfo, appDir + DixApplicationInfo.ApplicationInfoFileName);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ApplicationInstaller.exe"), appDir + "ApplicationInstaller.exe");
            // Selected so that the installation run installs this application.
            info.Applications.Add(new TelveRixInfoApplication { ApplicationName = name, Version = version, Selected = true });
        }

        /// <summary>
        /// TelveRix.exe as a user starts it: in Installer\, its TelveRixInfo.dixinst one folder up.
        /// </summary>
        int RunTelveRix(string arguments)
        {
            // The exe and the files it needs go into dir\Installer\, one folder below where the
            // test saves TelveRixInfo.
            string exeDir = dir + "Installer" + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(exeDir);
            foreach (string file in new[] { "TelveRix.exe", "TelveRix.exe.config", "DixMicrokernelConfiguration.xml", "ICSharpCode.SharpZipLib.dll" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), exeDir + file, true);
            }
            // Runs under mono as its own process, not in-process like Run.
            Process process = Process.Start(new ProcessStartInfo("mono", "\"" + exeDir + "TelveRix.exe\" -userinteractive=false " + arguments) { UseShellExecute = false });
            // The test fails if the process is still running after 60 seconds.
            Assert.True(process.WaitForExit(60000));
            return process.ExitCode;
        }

        [Fact]
        public void CustomInstallationRecordsItsFoldersAndAppsAndFeaturesEntryAndDeinstallRemovesThem()
        {
            const string Uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            // Remembers whether the Uninstall key was absent, so cleanup removes only what this
            // test created.
            bool uninstallKeyMade = Registry.LocalMachine.OpenSubKey(Uninstall) == null;
            Registry.LocalMachine.CreateSubKey(Uninstall).Close();
            TelveRixInfo info = new TelveRixInfo();
            AddApplication(info, "CoreApplication", "2.1.0.5");
            AddApplication(info, app, "1.2.3.4");
            TelveRixInfo.Serializer.ToXmlFile(info, dir + TelveRixInfo.TelveRixInfoFileName);
            // The file's root must be CommandLineParameters; each child element is an option with
            // its value.
            new XElement("CommandLineParameters", new XElement("InstallationFolder", dir + "Programs"), new XElement("AddToAppsAndFeatures", "true"), new XElement("AddDeinstallLink", "")).Save(dir + "Parameters.xml");
            string logs = dir + "Logs" + Path.DirectorySeparatorChar;
            try
            {
                Assert.Equal(0, RunTelveRix("-configurationfile=" + dir + "Parameters.xml -loggingfolder=" + logs));

                Assert.True(File.Exists(dir + "Programs" + Path.DirectorySeparatorChar + app + ".1.2.3.0" + Path.DirectorySeparatorChar + "ApplicationInstaller.exe"));
                Assert.NotEmpty(Directory.GetFiles(logs, "TelveRix*.log"));
                ApplicationInstallationRegistry appReg = new ApplicationInstallationRegistry(app);
                // The registry keeps both folders and flags saying the run created them.
                Assert.Equal(dir + "Programs", appReg.InstallationFolder);
                Assert.True(appReg.InstallationFolderCreated);
                Assert.Equal(logs, appReg.LoggingFolder);
                Assert.True(appReg.LoggingFolderCreated);
                // The Apps and Features entry is named by the application's GUID from its record.
                using (RegistryKey entry = Registry.LocalMachine.OpenSubKey(Uninstall + "\\" + appReg.ApplicationGuid))
                {
                    Assert.Equal(app + " display", entry.GetValue("DisplayName"));
                    // UninstallString is the quoted DisplayIcon path followed by /deinstall.
                    Assert.Equal("\"" + entry.GetValue("DisplayIcon") + "\" /deinstall", entry.GetValue("UninstallString"));
                }
                appReg.Close();

                // Deinstall removes the application folder, and with -removeloggingfiles the
                // logging folder the install created.
                Assert.Equal(0, RunTelveRix("-deinstall -application=" + app + " -removeloggingfiles"));
                Assert.False(Directory.Exists(dir + "Programs" + Path.DirectorySeparatorChar + app + ".1.2.3.0"));
                Assert.False(Directory.Exists(logs));
            }
            finally
            {
                foreach (string name in new[] { "CoreApplication", app })
                {
                    // An empty GUID means there is no record and no Apps and Features entry to
                    // delete.
                    string guid = new ApplicationInstallationRegistry(name).ApplicationGuid;
                    if (guid.Length > 0)
                    {
                        Registry.LocalMachine.DeleteSubKeyTree(Uninstall + "\\" + guid, false);
                    }
                    // Removes the records of both applications, however far the test got.
                    new ApplicationInstallationRegistry(name).DeinstallApplication();
                }
                if (uninstallKeyMade)
                {
                    Registry.LocalMachine.DeleteSubKeyTree(Uninstall, false);
                }
            }
        }

        [Fact]
        public void InvalidParameterXmlAndEmptyFolderOptionEndWithTheirCodes()
        {
            string xml = dir + "Parameters.xml";
            // The file is not written yet, so the second case is a path to a missing file; the
            // next two write malformed XML (an unclosed element) and a wrong root.
            Assert.Equal((int)TelveRixApplicationErrorCodes.CommandLineParameterXmlPathIsEmpty, Run("-configurationfile="));
            Assert.Equal((int)TelveRixApplicationErrorCodes.CommandLineParameterXmlPathIsInvalid, Run("-configurationfile=" + xml));
            File.WriteAllText(xml, "<CommandLineParameters><InstallationFolder>");
            Assert.Equal((int)TelveRixApplicationErrorCodes.CommandLineParameterXmlInvalid, Run("-configurationfile=" + xml));
            File.WriteAllText(xml, "<Parameters />");
            Assert.Equal((int)TelveRixApplicationErrorCodes.CommandLineParameterXmlInvalidRootElement, Run("-configurationfile=" + xml));
            // RegisterAE is not accepted as an element of the parameter file.
            File.WriteAllText(xml, "<CommandLineParameters><RegisterAE>x.dll</RegisterAE></CommandLineParameters>");
            Assert.Equal((int)TelveRixApplicationErrorCodes.CommandLineParameterXmlInvalidOption, Run("-configurationfile=" + xml));
            // An option given with "=" but no value.
            Assert.Equal((int)TelveRixApplicationErrorCodes.InstallerOptionValueMissing, Run("-installationfolder="));
        }
    }
}

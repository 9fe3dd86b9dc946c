using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.CSharp;
using Microsoft.Win32;
using TordeRio.Dix.InstallerApplication;
using TordeRio.Dix.InstallerApplication.Component.Errors;
using TordeRio.Dix.InstallerApplication.Special.CustomInstaller;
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
        const string DixKey = @"SOFTWARE\TordeRio\Dix\";
        readonly string dir = Path.Combine(Path.GetTempPath(), "SwitchTests" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly string app = "SwitchTestApp" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public SwitchTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            DixTraceListener.Stop();
            CustomInstallerContext.Current = new CustomInstallerContext();
            Registry.LocalMachine.DeleteSubKeyTree(DixKey + app, false);
            Directory.Delete(dir, true);
        }

        static int Run(params string[] args)
        {
            return Program.Run(new[] { "-userinteractive=false" }.Concat(args).ToArray());
        }

        static string Compile(string file, string source)
        {
            CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", typeof(IApplicationExtension).Assembly.Location }, file);
            parameters.GenerateExecutable = file.EndsWith(".exe");
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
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
            return Compile(dir + "SwitchTests." + className + ".dll", source);
        }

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
            Environment.SetEnvironmentVariable("DIX_DEVELOPER_TOOLS_DIR", dir);
            try
            {
                Assert.Equal(0, Run("-installtodixtools"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("DIX_DEVELOPER_TOOLS_DIR", null);
            }
            string published = dir + "TelveRix" + Path.DirectorySeparatorChar;
            Assert.True(File.Exists(published + "TelveRix.exe"));
            Assert.Empty(Directory.GetFiles(published, "*.pdb"));
            Assert.Equal(Globals.TelveRixVersion.ToString(), XElement.Load(published + DixToolApplication.DixToolApplicationXmlName).Element("Version").Value);
        }

        [Fact]
        public void ApplicationExtensionIsRegisteredAndUnregistered()
        {
            MarkInstalled(app);
            string dll = CompileExtension("Extension" + app, app, true);
            string key = DixKey + app + @"\ApplicationExtensions\SwitchTestExtension";

            Assert.Equal(0, Run("-registerae=" + dll));
            using (RegistryKey registration = Registry.LocalMachine.OpenSubKey(key))
            {
                Assert.Equal(dll, registration.GetValue("DllFile"));
                Assert.Equal("1.2.0.0", registration.GetValue("Version"));
            }

            Assert.Equal(0, Run("-unregisterae=" + dll));
            Assert.Null(Registry.LocalMachine.OpenSubKey(key));
            Assert.Equal((int)TelveRixApplicationErrorCodes.CouldNotUnregisterApplicationExtension, Run("-unregisterae=" + dll));
        }

        [Fact]
        public void ApplicationExtensionChecksFailInTheirOrder()
        {
            Assert.Equal((int)TelveRixApplicationErrorCodes.ERR_REGISTER_APPLICATION_EXTENSION_DLLFILE_MISSING, Run("-registerae"));
            Assert.Equal((int)TelveRixApplicationErrorCodes.ApplicationExtensionDllNameInvalid, Run("-registerae=" + dir + "Extension.txt"));
            Assert.Equal((int)TelveRixApplicationErrorCodes.ApplicationExtensionDllNotFound, Run("-unregisterae=" + dir + "Missing.dll"));
            string other = Compile(dir + "SwitchTests.Other.dll", "namespace SwitchTests { public class Another { } }");
            Assert.Equal((int)TelveRixApplicationErrorCodes.CouldNotCreateApplicationExtensionObject, Run("-registerae=" + other));
            string notExtension = CompileExtension("NotExtension" + app, app, false);
            Assert.Equal((int)TelveRixApplicationErrorCodes.ApplicationExtensionDoesNotImplementIApplicationExtension, Run("-registerae=" + notExtension));
            string notInstalled = CompileExtension("NotInstalled" + app, app, true);
            Assert.Equal((int)TelveRixApplicationErrorCodes.ApplicationExtensionApplicationIsNotValid, Run("-registerae=" + notInstalled));
        }

        [Fact]
        public void BootstrapInstallRunsTheBootstrapInstallerFromTheTempFolderWithTheValue()
        {
            string exeDir = Path.GetDirectoryName(typeof(Program).Assembly.Location) + Path.DirectorySeparatorChar;
            string tempDir = Path.Combine(Path.GetTempPath(), "TelveRix") + Path.DirectorySeparatorChar;
            Compile(exeDir + Globals.DixBootstrapInstallerExeName,
                "class P { static int Main(string[] a) { System.IO.File.WriteAllText(System.Reflection.Assembly.GetEntryAssembly().Location + \".txt\", a[0]); return 3; } }");
            try
            {
                Assert.Equal(3, Run("-bootstrapinstall=" + dir + "Setup"));
                Assert.Equal(dir + "Setup", File.ReadAllText(tempDir + Globals.DixBootstrapInstallerExeName + ".txt"));
            }
            finally
            {
                foreach (string file in Directory.GetFiles(exeDir).Select(Path.GetFileName).Concat(new[] { Globals.DixBootstrapInstallerExeName + ".txt" }))
                {
                    File.Delete(tempDir + file);
                }
                File.Delete(exeDir + Globals.DixBootstrapInstallerExeName);
            }
        }

        [Fact]
        public void CustomFoldersAreCreatedAndLoggingGoesThere()
        {
            DixTraceListener.Stop();
            Assert.Equal(0, Run("-installationfolder=" + dir + "Programs", "-loggingfolder=" + dir + "Logs"));
            Assert.True(Directory.Exists(dir + "Programs"));
            Assert.True(CustomInstallerContext.Current.InstallationFolderCreated);
            Assert.NotEmpty(Directory.GetFiles(dir + "Logs", "TelveRix*.log"));
            Assert.Equal(dir + "Programs" + Path.DirectorySeparatorChar, Globals.Directories.GetInstallDirectory());
        }

        [Fact]
        public void ParameterXmlGivesTheSwitches()
        {
            string xml = dir + "Parameters.xml";
            new XElement("CommandLineParameters", new XElement("InstallationFolder", dir + "FromXml"), new XElement("AddDeinstallLink", "true")).Save(xml);
            Assert.Equal(0, Run("-configurationfile=" + xml));
            Assert.True(Directory.Exists(dir + "FromXml"));
            Assert.True(CustomInstallerContext.Current.AddDeinstallLink);
        }

        [Fact]
        public void InvalidParameterXmlAndEmptyFolderOptionEndWithTheirCodes()
        {
            string xml = dir + "Parameters.xml";
            Assert.Equal((int)TelveRixApplicationErrorCodes.CommandLineParameterXmlPathIsEmpty, Run("-configurationfile="));
            Assert.Equal((int)TelveRixApplicationErrorCodes.CommandLineParameterXmlPathIsInvalid, Run("-configurationfile=" + xml));
            File.WriteAllText(xml, "<CommandLineParameters><InstallationFolder>");
            Assert.Equal((int)TelveRixApplicationErrorCodes.CommandLineParameterXmlInvalid, Run("-configurationfile=" + xml));
            File.WriteAllText(xml, "<Parameters />");
            Assert.Equal((int)TelveRixApplicationErrorCodes.CommandLineParameterXmlInvalidRootElement, Run("-configurationfile=" + xml));
            File.WriteAllText(xml, "<CommandLineParameters><RegisterAE>x.dll</RegisterAE></CommandLineParameters>");
            Assert.Equal((int)TelveRixApplicationErrorCodes.CommandLineParameterXmlInvalidOption, Run("-configurationfile=" + xml));
            Assert.Equal((int)TelveRixApplicationErrorCodes.InstallerOptionValueMissing, Run("-installationfolder="));
        }
    }
}

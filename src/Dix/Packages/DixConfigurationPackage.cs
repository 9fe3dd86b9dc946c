/*
 * Packages a component's configuration directory. BuildPackage reads an optional comma-separated
 * "Configurations" custom parameter into the list of release file names to keep.
 * BeforeBuildPackage, given a temp folder, deletes release files that are not in that list and
 * records each kept file's MD5 hash in a catalog. It then encrypts the files and the catalog and
 * deletes the plain copies. InstallPackage acts only for the matching component and, for a non-MSI
 * install in Install mode, deletes the existing contents first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using TordeRio.Dix.Tools;
using TordeRio.Dix.Interfaces.Packages;
using System.Xml.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml.Schema;

namespace TordeRio.Dix.Packages
{
    [ComVisible(false)]
    public class DixConfigurationPackage : DixPackage
    {
        #region Non-Public Attributes
        /// <summary>
        /// Release file names to keep; when the list is empty, every release file is kept.
        /// </summary>
        List<string> ConfigurationFilenames = new List<string>();
        /// <summary>
        /// The raw parameter value, which is also written to the catalog as the
        /// SupportedConfigurations attribute.
        /// </summary>
        string SupportedConfigurations = "";
        #endregion

       
        public DixConfigurationPackage(Interfaces.Component.IDixComponent component)
            : base(component)
        {
            // Registers the component's configuration directory as package content.
            base.AddDirectory(component.Directories.Configuration, null);
            SetPackageName("Configuration");
            SetPackageId(new System.Guid("5593EE76-FD61-4b8a-B0ED-E36F1228F065"));
            this.PackageInfo.PackageType = PackageType.DixConfigurationPackage;
        }

        public override IDixPackageFile BuildPackage(Interfaces.Builder.IDixBuildContext context)
        {
            foreach (string key in Directories.Keys)
            {
                // If any registered directory is missing, the build returns null instead of
                // failing.
                if (!Directory.Exists(key))
                {
                    return null;
                }
            }
            // Cleared on every build, so a build without the parameter keeps all release files.
            ConfigurationFilenames.Clear();
            TordeRio.TelveRix.CustomParameters customParameters = new TordeRio.TelveRix.CustomParameters(context.CustomParameters);
            if (customParameters.ContainsKey("Configurations"))
            {
                SupportedConfigurations = customParameters["Configurations"];
                foreach (string conf in SupportedConfigurations.Split(','))
                {
                    // Each name yields two entries from the mask "<Component>.Release*.xml": for
                    // component Foo and "A,B" the entries are Foo.ReleaseA.xml,
                    // Foo.ReleaseA_CDS.xml, Foo.ReleaseB.xml and Foo.ReleaseB_CDS.xml. Names are
                    // not trimmed, so a space after a comma becomes part of the file name.
                    ConfigurationFilenames.Add(GetFilenameMask().Replace("*", conf));
                    ConfigurationFilenames.Add(GetFilenameMask().Replace("*", conf + "_CDS"));
                }
            }
            
            
            return base.BuildPackage(context);  
        }

        protected override void PreparePackageContentsBeforeEmptyCheck(Interfaces.Builder.IDixBuildContext context, string tempDirectory)
        {
            // Passes the build context, the Configuration subfolder of the temp directory and the
            // component name.
            TordeRio.Dix.Configuration.Build.CustomDeveloperConfigBuilder.InjectCustomDeveloperBuildConfigParameters(context, Path.Combine(tempDirectory, "Configuration"),ComponentName);
        }

        public override void InstallPackage(Interfaces.Installer.IDixInstallContext context, string zipFile, Interfaces.Progress.IDixProgress progress)
        {
            Guid componentId = (ComponentInfo.ComponentId);
            // A package built for another component id is skipped without error.
            if (!componentId.Equals(PackageInfo.ComponentId))
                return; // wrong component

            // A null context counts as non-MSI. Only then, and only in Install mode, are the
            // existing contents deleted before the base install.
            bool isMsiInstallation = context != null && context.MsiInstallation;

            // Do not delete for MSI installations
            if (PackageInfo.InstallMode == DixPackageInstallMode.Install.ToString() && !isMsiInstallation)
                DeleteContents();

            base.InstallPackage(context, zipFile, progress);
        }

        private string GetFilenameMask()
        {
            return ComponentInfo.ComponentName + ".Release*.xml";
        }

        protected override void BeforeBuildPackage(string tempDirectory)
        {
            base.BeforeBuildPackage(tempDirectory);

            string fileInclude = GetFilenameMask();
            // Searches all subfolders, so release files anywhere in the temp copy are handled.
            string[] releaseConfFiles = Directory.GetFiles(tempDirectory, fileInclude, SearchOption.AllDirectories);

            string catalogFilename = DixTools.AppendDirectorySeparator(tempDirectory) + "Configuration\\" + ComponentInfo.ComponentName + ".ConfigurationFileCatalog.xml";
            XElement catalog = new XElement("ConfigurationFileCatalog");
            if (!string.IsNullOrEmpty(SupportedConfigurations))
            {
                catalog.Add(new XAttribute("SupportedConfigurations", SupportedConfigurations));
            }
            string encryptionDirectory = "";
            foreach (string confFile in releaseConfFiles)
            {
                if (ConfigurationFilenames.Count > 0)
                {
                    bool fileFound = false;
                    foreach (string filename in ConfigurationFilenames)
                    {
                        string fileWithoutPath = Path.GetFileName(confFile);
                        // Compares the bare file name without regard to case.
                        if (filename.Equals(fileWithoutPath, StringComparison.InvariantCultureIgnoreCase))
                        {
                            fileFound = true;
                            break;
                        }
                    }
                    if (!fileFound)
                    {
                        // File not in list, will not be included in package
                        Tools.DixFile.Delete(confFile);
                        continue;
                    }
                }
                encryptionDirectory = DixTools.AppendDirectorySeparator(Path.GetDirectoryName(confFile));
                // The catalog entry holds the file name without its extension, for example
                // Foo.ReleaseA.
                XElement fileElement = new XElement("File", Path.GetFileNameWithoutExtension(confFile));
                
                //Hash a file
                {
                    // The hash is MD5 over the file text decoded and then re-encoded as UTF-8, not
                    // over the raw bytes, so a leading UTF-8 byte order mark does not change it.
                    string hash = Convert.ToBase64String(MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(File.ReadAllText(confFile, System.Text.Encoding.UTF8))));
                    fileElement.Add(new XAttribute("Hash", hash));
                
                    catalog.Add(fileElement);     

                    // The encrypted form is written to the file's own folder, and then the plain
                    // file is removed.
                    Configuration.ConfigurationFile.DixConfigurationFile.EncryptConfiguationFile(confFile, encryptionDirectory);
                    Tools.DixFile.Delete(confFile);
                }
            }
            // Any catalog that came with the copied directory is replaced. A catalog is written
            // even when no file was kept, and after it is encrypted only the encrypted form
            // remains.
            Tools.DixFile.Delete(catalogFilename);
            catalog.Save(catalogFilename);
            encryptionDirectory = DixTools.AppendDirectorySeparator(Path.GetDirectoryName(catalogFilename));
            Configuration.ConfigurationFile.DixConfigurationFile.EncryptConfiguationFileCatalog(catalogFilename, encryptionDirectory);
            Tools.DixFile.Delete(catalogFilename);
        }

      

    }
}

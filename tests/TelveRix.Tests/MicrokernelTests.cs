/*
 * Tests for the microkernel object factory. They check that the configuration XML beside the
 * library assembly creates the text store and registers it as the global instance. They also check
 * that unconfigured interfaces and entries naming a missing type throw with set messages. Finally,
 * the shipped configuration must pass the signature check until a release-installation value is
 * set in HKLM. Two empty interfaces act as keys that only these tests use.
 */
using System;
using System.IO;
using Microsoft.Win32;
using TordeRio.Dix.InstallerApplication.Component.Text;
using TordeRio.Dix.Interfaces.Language;
using TordeRio.Dix.Microkernel;
using TordeRio.Dix.Microkernel.Signature;
using Xunit;

namespace TelveRix.Tests
{
    /// <summary>
    /// No configuration entry exists for this interface, so the factory cannot resolve it.
    /// </summary>
    public interface IMicrokernelTestNotConfigured { }

    /// <summary>
    /// Used only by the entry added at run time, which names a type that does not exist.
    /// </summary>
    public interface IMicrokernelTestBadEntry { }

    public class MicrokernelTests
    {
        private static string ShippedConfiguration
        {
            // The configuration is looked up in the folder of the assembly that defines
            // DixMicrokernel.
            get { return Path.Combine(Path.GetDirectoryName(typeof(DixMicrokernel).Assembly.Location), "DixMicrokernelConfiguration.xml"); }
        }

        [Fact]
        public void ShippedConfigurationCreatesTheTextStore()
        {
            Assert.True(File.Exists(ShippedConfiguration));
            IDixText text = DixObjectFactory.CreateObject<IDixText>();

            Assert.Equal("EmbeddedResourceTextStore", text.GetType().Name);
            // The created object is the same instance the global accessor returns.
            Assert.Same(text, DixGlobalObject<IDixText>.Instance);
        }

        [Fact]
        public void UnknownInterfaceOrTypeFailsWithTheFactoryMessage()
        {
            Exception unknown = Assert.Throws<Exception>(() => DixObjectFactory.CreateObject<IMicrokernelTestNotConfigured>());
            Assert.Contains(typeof(IMicrokernelTestNotConfigured).FullName + " not available in Componentscollection", unknown.Message);

            // Added entries use the same element layout as the shipped file; here ImplementingType
            // names a type that does not exist.
            DixMicrokernel.AddConfiguration("<Cfg><MicrokernelConfigurationEntry><ComponentName>MicrokernelTest</ComponentName>"
                + "<ImplementedInterface>" + typeof(IMicrokernelTestBadEntry).FullName + "</ImplementedInterface>"
                + "<ImplementingType>TordeRio.Dix.NoSuchType</ImplementingType><AssemblyName>Internal</AssemblyName>"
                + "</MicrokernelConfigurationEntry></Cfg>");
            Exception badType = Assert.Throws<Exception>(() => DixObjectFactory.CreateObject<IMicrokernelTestBadEntry>());
            // The message starts with the implementing type name, followed by the interface name.
            Assert.StartsWith("Can not create Object TordeRio.Dix.NoSuchType " + typeof(IMicrokernelTestBadEntry).FullName, badType.Message);
        }

        [Fact]
        public void UnsignedConfigurationIsRejectedOnReleaseInstallations()
        {
            Assert.NotNull(DixGlobalObject<IDixText>.Instance);
            // Without the release value set, the shipped configuration passes the check.
            Assert.True(DixBuildSignature.CheckMicrokernelConfigurationFile(ShippedConfiguration));

            // The key's prior existence is recorded so cleanup removes only a key this test
            // created.
            bool keyExisted = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\TordeRio\Dix") != null;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\TordeRio\Dix"))
            {
                try
                {
                    key.SetValue("ReleaseInstallation", "true");
                    // With ReleaseInstallation set to "true", the same file now fails the check.
                    Assert.False(DixBuildSignature.CheckMicrokernelConfigurationFile(ShippedConfiguration));
                }
                finally
                {
                    // This runs even if the assertion fails; passing false avoids an exception
                    // when the value is missing.
                    key.DeleteValue("ReleaseInstallation", false);
                }
            }
            // other test runs may keep their records below the key meanwhile: remove it only when empty
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\TordeRio\Dix"))
            {
                if (!keyExisted && key != null && key.SubKeyCount == 0 && key.ValueCount == 0)
                {
                    Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\TordeRio\Dix", false);
                }
            }
        }
    }
}

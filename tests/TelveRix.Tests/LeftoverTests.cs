/*
 * Two xUnit tests. The first serializes a small data-contract type to XML with the fragment
 * serializer, reads it back, and checks both the root element and the restored fields. The second
 * builds a throwaway installation source with a VehicleData folder and runs the vehicle data
 * installer twice: once with no package list, and once after saving a list that names one zip. It
 * then checks that the zip ends up in its component's database pool. GUID suffixes keep each run's
 * folders apart, and the finally block removes them.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using TordeRio.Dix.InstallerApplication.Data;
using TordeRio.Dix.InstallerApplication.Installer;
using TordeRio.Dix.Packages;
using TordeRio.Quatenex.Serializer;
using Xunit;

namespace TelveRix.Tests
{
    public class LeftoverTests
    {
        /// <summary>
        /// The type is nested, so the test expects its contract name to carry the outer class as
        /// "LeftoverTests.Measure".
        /// </summary>
        [DataContract]
        public class Measure
        {
            [DataMember]
            public string Name;
            [DataMember]
            public double Value;
        }

        [Fact]
        public void FragmentSerializerRoundTrip()
        {
            QuatenexFragmentDataContractSerializer<Measure> serializer = new QuatenexFragmentDataContractSerializer<Measure>();

            string xml = serializer.ToXmlString(new Measure { Name = "Pressure", Value = 1.5 });
            Measure back = serializer.FromXmlString(xml);

            // Only the start of the XML is checked, so whatever follows the element name does not
            // affect the test.
            Assert.StartsWith("<LeftoverTests.Measure", xml);
            Assert.Equal("Pressure", back.Name);
            Assert.Equal(1.5, back.Value);
        }

        [Fact]
        public void VehicleDataPackagesAreCopiedIntoTheirComponentsDatabasePool()
        {
            string source = Path.Combine(Path.GetTempPath(), "LeftoverTests" + Guid.NewGuid().ToString("N"));
            // The component name is unique per run, so its pool folder cannot collide with another
            // run's.
            string component = "LeftoverTests" + Guid.NewGuid().ToString("N");
            string vehicleData = Path.Combine(source, "VehicleData");
            Directory.CreateDirectory(vehicleData);
            try
            {
                InstallerData data = new InstallerData(Path.Combine(source, "TelveRixInfo.dixinst"));
                data.InstallerInfo.InstallationSource = Path.Combine(source, "TelveRixInfo.dixinst");
                VehicleDataInstaller installer = new VehicleDataInstaller(data);
                // Without a list there is nothing to install.
                installer.InstallVehicleDataPackagesToDatabasePool();

                File.WriteAllText(Path.Combine(vehicleData, "Cars.zip"), "cars");
                // PackageFileDirectory points the list at the VehicleData folder, where the zip
                // was just written.
                DixPackageFileList list = new DixPackageFileList("VehicleDataPackageList.xml") { PackageFileDirectory = vehicleData };
                list.Add(new DixPackageFile { ZipFileName = "Cars.zip", ComponentName = component });
                list.SaveToXml();

                installer.InstallVehicleDataPackagesToDatabasePool();

                // The pool folder comes from the component name alone, through the static helper.
                Assert.Equal("cars", File.ReadAllText(Path.Combine(VehicleDataInstaller.GetDatabasePoolDirectory(component), "Cars.zip")));
            }
            finally
            {
                Directory.Delete(source, true);
                // The pool's parent folder is deleted, which removes the component's whole data
                // folder and not only the pool.
                string componentData = Path.GetDirectoryName(VehicleDataInstaller.GetDatabasePoolDirectory(component));
                if (Directory.Exists(componentData))
                    Directory.Delete(componentData, true);
            }
        }
    }
}

/*
 * Copies vehicle data package archives into per-component database pool directories under the data
 * root. The archives are listed in an XML file in the vehicle data source directory. That list
 * file is optional; without it nothing is copied.
 */
namespace TordeRio.Dix.InstallerApplication.Installer
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using System.Management;
	using TordeRio.Dix.Packages;
	using TordeRio.Dix.InstallerApplication.Data;
    using TordeRio.Dix.Tools;
    using TordeRio.Dix.Interfaces.Zip;
    using TordeRio.Dix.Microkernel;
    using TordeRio.Dix.Interfaces;
    using TordeRio.Dix.Interfaces.Databases;
	
	internal class VehicleDataInstaller
	{
		private InstallerData data;

		public VehicleDataInstaller(InstallerData data)
		{
			this.data = data;
		}
        
		public static String GetDatabasePoolDirectory(String componentName)
		{
			// For component "Maps" this gives DixDataRoot\<core application
			// name>\Maps\DatabasePool.
			return Path.Combine(DixDirectories.DixDataRoot, TordeRio.Dix.Interfaces.Application.DixApplicationNames.CoreApplication, componentName, "DatabasePool");
		}

		public void InstallVehicleDataPackagesToDatabasePool()
		{
			DixPackageFileList list = GetVehicleDataPackageFileList();
			if (list == null)
			{
				return;
			}
			foreach (DixPackageFile packageFile in list.DixPackageFiles)
			{
				InstallVehicleDataPackageToDatabasePool(packageFile);
			}
		}

		private void InstallVehicleDataPackageToDatabasePool(DixPackageFile packageFile)
		{
			String sourceFilePath = Path.Combine(packageFile.ZipFilePath, packageFile.ZipFileName);
			String targetFileName = packageFile.ZipFileName;

			// The archive keeps its own file name and lands in the pool directory of the component
			// it is listed under.
			String targetFilePath = Path.Combine(DixTools.AppendDirectorySeparator(GetDatabasePoolDirectory(packageFile.ComponentName)), targetFileName);
			DixFile.Copy(sourceFilePath, targetFilePath);
		}

		private DixPackageFileList GetVehicleDataPackageFileList()
		{
			// This is plain concatenation, so VehicleDataSourcePath must already end with a
			// directory separator.
			String vehicleDataPackageListFilePath = data.InstallerInfo.VehicleDataSourcePath + "VehicleDataPackageList.xml";
			if (!File.Exists(vehicleDataPackageListFilePath))
			{
				return null;
			}
			return DixPackageFileList.CreateFromXmlFile(vehicleDataPackageListFilePath);
		}
	}
}

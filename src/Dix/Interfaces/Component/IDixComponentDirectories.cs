using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Component
{
    /// <summary>
    /// Directory layout of a component; the examples show that most paths sit under the component
    /// directory and developer paths under its Developer subdirectory.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixComponentDirectories
    {
        /// <summary>
        /// contains the component (logging)
        /// e.g. C:\TordeRio\DixCpu\Components\TrendEdit
        /// </summary>
        String Component
        { get; }

        /// <summary>
        /// contains binary components
        /// e.g. C:\TordeRio\DixCpu\Components\TrendEdit\Bin
        /// </summary>
        String Bin
        { get; }

        /// <summary>
        /// Directory holding backups of the component.
        /// </summary>
        String Backup
        { get; }

        /// <summary>
        /// e.g. C:\TordeRio\DixCpu\Components\TrendEdit\Texts
        /// </summary>
        String TextFiles
        { get; }

		/// <summary>
		/// e.g. C:\TordeRio\DixCpu\Components\TrendEdit\Resources
		/// </summary>
        String ResourceFiles
        { get; }

        /// <summary>
        /// e.g. C:\TordeRio\DixCpu\Components\TrendEdit\Temp\administrator
        /// </summary>
        String Temp
        { get; }

        /// <summary>
        /// e.g. C:\TordeRio\DixCpu\Components\TrendEdit\Databases
        /// </summary>
        String Databases
        { get; }

        /// <summary>
        /// contains copied sources for developer only
        /// e.g. C:\TordeRio\DixCpu\Components\TrendEdit\Developer
        /// </summary>
        String Developer
        { get; }

        /// <summary>
        /// contains the file used to create packages
        /// e.g. C:\TordeRio\DixCpu\Components\TrendEdit\Developer\Packages
        /// </summary>
        String Packages
        { get; }

        /// <summary>
        /// contains libs used for build
        /// e.g. C:\TordeRio\DixCpu\Components\TrendEdit\Developer\Imports
        /// </summary>
        String Build
        { get; }

        /// <summary>
        /// Contains the Imports directory, which contains external libraries needed (e.g.) to build the component.
        /// </summary>
        String Imports
        { get; }

        /// <summary>
        /// e.g. C:\TordeRio\DixCpu\Components\TrendEdit\Developer\Documentation
        /// </summary>
        String Doc
        { get; }


        /// <summary>
        /// Returns the configuration directory of the component.
        /// </summary>
        String Configuration
        { get; }

        /// <summary>
        /// Returns the settings directory of the component.
        /// </summary>
        String Settings
        { get; }

        /// <summary>
        /// Returns the driver directory of the component.
        /// </summary>
        String Drivers
        { get; }

        /// <summary>
        /// Returns the firmware directory of the component.
        /// </summary>
        String Firmware
        { get; }

        /// <summary>
        /// Gets the component data directory path
        /// For developer e.g. C:\TordeRio\DixApc\Components\VehicleDataProviderDB\Developer\data
        /// For CDS\MDS release e.g. C:\TordeRio\DixApc\Components\VehicleDataProviderDB\data
        /// </summary>
        String ComponentData
        { get; }
    }
}

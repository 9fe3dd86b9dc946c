using System;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Errors;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.Interfaces.License
{
    /// <summary>
    /// License state from dongle and license file: profiles, country, dongle id and error states.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixLicenseManager
    {
        /// <summary>
        /// Gets or sets whether this license manager instance should check the dongle while it is started.
        /// If false the dongle will be seen as device installed and configured correctly.
        /// </summary>
        bool DongleCheckEnabled { get; set; }
        
        /// <summary>
        /// Starts the manager. When DongleCheckEnabled is false, the dongle is treated as present
        /// and configured.
        /// </summary>
        bool Start();

        /// <summary>
        /// Looked up by enum. Returns object, so callers must cast the result.
        /// </summary>
        object GetLicenseComponentInfo(DixLicensedComponents component);

        /// <summary>
        /// Looked up by the component's XML name instead of the enum.
        /// </summary>
        object GetLicenseComponentInfo(string licenseComponentXmlName);

        /// <summary>
        /// Call before GetFatalError to learn whether an error exists.
        /// </summary>
        bool HasFatalError();

        IDixFatalError GetFatalError();

        /// <summary>
        /// State showing the dongle error.
        /// </summary>
        IDixState CreateStateDongleError();

        /// <summary>
        /// State asking the operator to connect the dongle.
        /// </summary>
        IDixState CreateStateConnectDongle();

        bool IsDeveloperProfileActive();

        bool IsDemoProfileActive();

        bool IsServiceProfileActive();

        /// <summary>
        /// Event to react if license changed, for example if dongle is inserted.
        /// </summary>
        event EventHandler<EventArgs> OnLicenseChanged;

        /// <summary>
        /// Gets the license byte array
        /// </summary>
        /// <returns></returns>
        byte[] GetCurrentLicenFile();

        /// <summary>
        /// Reports whether a dongle is currently connected.
        /// </summary>
        bool IsDongleConnected();

        /// <summary>
        /// Ermittelt die Version der Lizenzdatei.
        /// </summary>
        Version GetLicenseVersion();

        /// <summary>
        /// Checks the version returned by GetLicenseVersion.
        /// </summary>
        bool IsLicenseVersionValid();

        /// <summary>
        /// Country of the current license, or one of the special values All and None.
        /// </summary>
        DixCountry GetCurrentCountry();

        /// <summary>
        /// Identifier of the connected dongle.
        /// </summary>
        string GetCurrentDongleId();
    }
}

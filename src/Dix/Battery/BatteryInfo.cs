namespace TordeRio.Dix.Battery
{
    using System.Windows.Forms;

    /// <summary>
    /// BatteryInfo.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class BatteryInfo
    {
        /// <summary>
        /// Returns state of power cord.
        /// </summary>
        public static bool IsPowerCordConnected()
        {
            var powerStatus = SystemInformation.PowerStatus;
            // Offline and Unknown both count as not connected.
            return powerStatus.PowerLineStatus == PowerLineStatus.Online;
        }

        /// <summary>
        /// Returns state of charging.
        /// </summary>
        public static bool IsCharging()
        {
            var powerStatus = SystemInformation.PowerStatus;
            // Charge status is a flag set, so Charging is tested with a mask; it may be combined
            // with High or Low.
            return (powerStatus.BatteryChargeStatus & BatteryChargeStatus.Charging) == BatteryChargeStatus.Charging;
        }

        /// <summary>
        /// Get battery life as percentage.
        /// </summary>
        /// <returns>Battery life as percentage.</returns>
        public static int GetBatteryLifePercentage()
        {
            var powerStatus = SystemInformation.PowerStatus;
            // BatteryLifePercent runs from 0.0 to 1.0, and the cast truncates, so 0.876 becomes
            // 87. When the value is unknown it reports 255, which gives 25500.
            var percentage = System.Math.Round(100d * powerStatus.BatteryLifePercent, 2);
            return (int)percentage;
        }

        /// <summary>
        /// Check if a battery is connected to the device.
        /// </summary>
        /// <returns>System.Boolean if a battery is available.</returns>
        public static bool NoBatteryDetected()
        {
            var powerStatus = SystemInformation.PowerStatus;
            // Exact comparison; NoSystemBattery is not combined with other flags.
            return powerStatus.BatteryChargeStatus == BatteryChargeStatus.NoSystemBattery;
        }
    }
}

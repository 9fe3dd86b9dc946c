/*
 * Describes one measured value as an integer status, a kind taken from MeasureValueId and a double
 * value, as delivered in lists to IMeasureApplicationExtension.NewMeasureValues.
 */
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Application;

namespace TordeRio.Dix.Interfaces.ApplicationExtension
{
    /// <summary>
    /// Each member carries an explicit number starting at None = 0, so changing a number changes
    /// which kind any stored or exchanged integer id maps to.
    /// </summary>
    [ComVisible(false)]
    public enum MeasureValueId
    {
        None = 0,
        Speed = 1,
        OilTemperature = 2,
        IgnitionPoint = 3,
		DieselTiming = 4,
        Opacity430 = 5,
        Opacity430Max = 6,
        Absorption = 7,
        AbsorptionMax = 8,
        EnvironmentTemperature = 9,
        CO = 10,
        CO2 = 11,
        COcorr = 12,
        HC = 13,
        O2 = 14,
        NO = 15,
        Lambda = 16,
        EnvironmentPressure = 17,
        AFR = 18,
        SpeedSensorSignalStrength = 19,
        AngleSensorSignalStrength = 20,
        DwellAngle = 21
    }

    [ComVisible(false)]
    public interface IMeasureValue
    {
        int Status
        { get; }
        MeasureValueId Id
        { get; }
        double Value
        { get; }
    }
}

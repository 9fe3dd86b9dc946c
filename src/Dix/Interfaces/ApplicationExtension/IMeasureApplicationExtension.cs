/*
 * Callbacks through which an extension learns when a named measure procedure starts and stops, and
 * receives lists of IMeasureValue items tagged with a time in milliseconds.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Application;

namespace TordeRio.Dix.Interfaces.ApplicationExtension
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IMeasureApplicationExtension
    {
        void MeasureProcedureStarted(string measureProcedure);
        void NewMeasureValues(uint timeInMs, List<IMeasureValue> measureValues);
        void MeasureProcedureStopped(string measureProcedure);
    }
}

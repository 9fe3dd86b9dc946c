/*
 * Holds the DixState component's logging and tracing switches in one object reached through
 * Singleton. On the first read after an application exists, the getter opens the component's
 * settings key under HKEY_LOCAL_MACHINE read-only and turns on LogPerformanceMeasureEnabled when
 * that value is "true" in any letter case. The other flags stay false until code sets them through
 * their properties. Because initDone is static, the registry is consulted at most once per
 * process.
 */
namespace TordeRio.Dix.State.Component.Configuration
{
    using System;
    using TordeRio.Dix.Interfaces.Application;
    using TordeRio.Dix.Microkernel;
    using TordeRio.Dix.Tools;
    using Microsoft.Win32;

    /// <summary>
    /// This component represents the external settings relevant for the DixState component.
    /// </summary>
    class DixStateConfiguration
    {
        /// <summary>
        /// Set only after a registry attempt has been made; it stays false while no application
        /// exists, so a later read retries the load.
        /// </summary>
        private static bool initDone = false; //init before first getting, because used settings are maybe not initialized in constructor (static, etc.)
        private bool logDixStateUpdateState;
        private bool tracePerformance;
        private bool logDixStateForm;
        private bool logTickNumberEnabled;
        private bool logControls;
        private bool logPerformanceMeasureEnabled;


        /// <summary>
        /// Singleton instance of DixStateConfiguration.
        /// </summary>
        public static DixStateConfiguration Singleton
        {
            get
            {
                // config is the object that the load below fills and that every path returns.
                DixStateConfiguration config = Singleton<DixStateConfiguration>.Instance;


                if (false == initDone)
                {
                    // The settings key name depends on the application name, so without an
                    // application the load is put off and the unloaded object is returned.
                    if (null == DIX.Application)
                    {
                        return config;
                    }
                    string SubKey = DixRegistry.GetComponentSettingsKeyName(DIX.Application.ApplicationName, "DixState");
                    // OpenSubKey returns null for a missing key; then nothing is loaded, yet
                    // initDone is still set, so no retry follows.
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(SubKey, false);

                    if (null != key)
                    {
                        // log performance measurement
                        string perfMeasureValue = (string)key.GetValue("LogPerformanceMeasureEnabled", "false");

                        // GetValue yields "false" when the value is absent. Example: "TRUE"
                        // enables the flag, while "1" leaves it false.
                        if ((null != perfMeasureValue) &&
                            (perfMeasureValue.Equals("true", StringComparison.InvariantCultureIgnoreCase)))
                        {
                            // The load only switches the flag on; it never clears a value already
                            // set through the property.
                            config.logPerformanceMeasureEnabled = true;
                        }
                    }

                    initDone = true;
                }


                return config;
            }
        }

        /// <summary>
        /// Get/Set LogDixStateUpdateState
        /// </summary>
        public bool LogDixStateUpdateState
        {
            get { return this.logDixStateUpdateState; }
            set { this.logDixStateUpdateState = value; }
        }

        /// <summary>
        /// Get/Set TracePerformance
        /// </summary>
        public bool TracePerformance
        {
            get { return this.tracePerformance; }
            set { this.tracePerformance = value; }
        }

        /// <summary>
        /// Get/Set LogDixStateForm
        /// </summary>
        public bool LogDixStateForm
        {
            get { return this.logDixStateForm; }
            set { this.logDixStateForm = value; }
        }

        /// <summary>
        /// Get/Set LogTickNumberEnabled
        /// </summary>
        public bool LogTickNumberEnabled
        {
            get { return this.logTickNumberEnabled; }
            set { this.logTickNumberEnabled = value; }
        }

        /// <summary>
        /// Get/Set LogControls
        /// </summary>
        public bool LogControls
        {
            get { return this.logControls; }
            set { this.logControls = value; }
        }

        /// <summary>
        /// Get/Set LogPerformanceMeasureEnabled
        /// </summary>
        public bool LogPerformanceMeasureEnabled
        {
            get { return this.logPerformanceMeasureEnabled; }
            set { this.logPerformanceMeasureEnabled = value; }
        }
    }
}

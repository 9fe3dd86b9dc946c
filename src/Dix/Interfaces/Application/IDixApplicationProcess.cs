using System;
using System.Collections.Generic;
using TordeRio.Dix.Interfaces.Command;
using TordeRio.Dix.Interfaces.Errors;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Application
{
    /// <summary>
    /// This interface is use to access all information about the running
    /// application. Each running application process in a dix system has a
    /// gui / console of its own.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixApplicationProcess
    {
        /// <summary>
        /// Gets the application info.
        /// </summary>
        IDixApplicationInfo ApplicationInfo { get; }

        /// <summary>
        /// Gets the application code directory.
        /// </summary>
        string ApplicationCodeDirectory { get; }

        /// <summary>
        /// Returns the logging directory of the application.
        /// </summary>
        string ApplicationLoggingDirectory { get; }

        /// <summary>
        /// Gets the state of this application process.
        /// </summary>
        DixApplicationProcessState State { get; }

        /// <summary>
        /// Sets the application process state.
        /// </summary>
        /// <param name="newState">The new state.</param>
        void SetApplicationProcessState(DixApplicationProcessState newState);


        /// <summary>
        /// Operating system process id of this application process.
        /// </summary>
        int ProcessId { get; }

        /// <summary>
        /// Gets the main window.
        /// </summary>
        System.Windows.Forms.IWin32Window MainWindow { get; }

        /// <summary>
        /// Starts the application.
        /// </summary>
        /// <param name="xmlStartCommand">The XML start command.</param>
        /// <returns>ApplicationReturn.Success if OK</returns>
        int Start(String xmlStartCommand);

        /// <summary>
        /// Stops the application.
        /// </summary>
        /// <returns>ApplicationReturn.Success if OK</returns>
        int Stop();

        /// <summary>
        /// Brings the application to foreground. Also attempts to restore it
        /// if it is minimized.
        /// </summary>
        void SetToForeground();

        /// <summary>
        /// Called once the application is up, handing over the window that MainWindow returns from
        /// then on and that SetToForeground acts on.
        /// </summary>
        void ApplicationStarted(System.Windows.Forms.IWin32Window mainWindow);

        /// <summary>
        /// Gets the XML start command.
        /// </summary>
        string XmlStartCommand { get; }
        /// <summary>
        /// True when this process is the one the application manager reports as
        /// LocalApplicationProcess.
        /// </summary>
        bool IsLocalApplicationProcess();
        /// <summary>
        /// True when this process is the one the application manager reports as
        /// CoreApplicationProcess.
        /// </summary>
        bool IsCoreApplicationProcess();

        /// <summary>
        /// XML commands received from other applications, held in arrival order until this process
        /// takes them.
        /// </summary>
        Queue<string> RemoteXmlCommandQueue { get; }

        /// <summary>
        /// Builds the error to report when an operation is requested while the process is in a
        /// state that does not allow it.
        /// </summary>
        IDixFatalError GetWrongApplicationStateError();

        /// <summary>
        /// Notifies listeners that the global settings of the named component have changed.
        /// </summary>
        void FireGlobalSettingChanged(string componentName);

        /// <summary>
        /// This method will be called from an application when it is
        /// stopping. 
        /// (For example in DixCpu when no test is running).
        /// </summary>
        void ApplicationStopping();

        /// <summary>
        /// This method is called from within IDixWorkerApplication.Stop() before
        /// application closes itself (destroys all forms and mainwindow).
        /// This way Output() calls (WriteDebugsOnly etc.) can still write messages
        /// to application log windows embedded in mainform. 
        /// </summary>
        void ApplicationStopped();

        /// <summary>
        /// All application properties as name/value pairs; GetApplicationProperty reads single
        /// entries from the same source.
        /// </summary>
        Dictionary<string, string> GetApplicationProperties();             

        /// <summary>
        /// Gets application property by looking up in IDixApplicationInfo.Properties dictionary. 
        /// Empty string is returned if property is not available.
        /// Exmple of usage:
        /// bool supportsIntegerNullValue = Convert.ToBoolean(GetApplicationPropertyy("SupportsIntegerNullValue"))
        /// </summary>
        /// <param name="name">Name of property (dictionary key).</param>
        /// <returns>String is returned (use Convert.ToXXX for conversion).</returns>
        string GetApplicationProperty(string name);
    }
}

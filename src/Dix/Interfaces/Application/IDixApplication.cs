/*
 * Contract between the framework and a running application. It covers identity (names, Guid,
 * version, country), directories, one state machine at a time plus idle and exit state machines,
 * window creation and visibility, exit mode and exit code, command checks, installer access and
 * remote container handles. The members only declare signatures, so each implementing class
 * defines the behaviour. The type is hidden from COM.
 */
using System;
using System.Collections.Generic;
using TordeRio.Dix.Interfaces.State;
using TordeRio.Dix.Data;
using TordeRio.Dix.Interfaces.ApplicationWindow;
using TordeRio.Dix.Interfaces.License;
using TordeRio.Dix.Interfaces.Command;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Errors;
using TordeRio.Dix.Interfaces.Installer;

namespace TordeRio.Dix.Interfaces.Application
{
	[ComVisible(false)]
	public interface IDixApplication
	{
        event EventHandler OnApplicationExit;
        ApplicationExecutionContext CurrentExecutionContext { get; set; }
        Version ApplicationVersion { get; set; }
		/// <summary>
		/// ApplicationGuid and the name properties are read-only here, while ApplicationVersion and
		/// CurrentExecutionContext can also be set by callers.
		/// </summary>
		Guid ApplicationGuid { get;}
        DixCountry ReleaseCountry { get; }
        
        /// <summary>
        /// Gets the application name.
        /// </summary>
        /// <value>The application name.</value>
        string ApplicationName { get;}

        /// <summary>
        /// Gets the original application name.
        /// </summary>
        /// <value>The original application name.</value>
        string OriginalApplicationName { get;}

		/// <summary>
		/// Liefert den gelesenen Applikationsnamen
		/// </summary>
        string ApplicationDisplayName { get;}
        IDixApplicationDirectories Directories { get;}

		/// <summary>
		/// Startet die StateMachine fuer die Operationen, max 1 pro Prozess moeglich
		/// </summary>
		void StartStatemachine(IDixStateMachine dixStatemachine);
        void AbortCurrentStatemachine();
        bool IsCurrentStatemachineAborting();
        void SetIdleStatemachine(IDixStateMachine dixStatemachine);
        void SetExitStatemachine(IDixStateMachine dixStatemachine);
		IDixApplicationProcess ApplicationProcess {get;}

		/// <summary>
		/// Liefert ein -falls eingerichtetes- Fenster der Applikation
		/// </summary>
        IApplicationWindow ApplicationWindow { get; set; }
        TimeSpan TimeSpanSinceApplicationStart { get; }

        /// <summary>
        /// Returns the exit mode and hands its warning text back through warnText, the same pair
        /// that SetApplicationExitMode takes.
        /// </summary>
        DixApplicationExitMode GetApplicationExitMode(out string warnText);
        void SetApplicationMode(DixApplicationMode applicationMode);
        DixApplicationMode ApplicationMode { get; }
        void SetApplicationExitMode(DixApplicationExitMode mode, string warnText);
        bool IsCoreApplication();
        bool IsRemoteApplication();
        void ExitApplication();
        /// <summary>
        /// Overload that passes an exit code; ExitCode reads a code back.
        /// </summary>
        void ExitApplication(int exitCode);
        bool ApplicationFormClosing();
        /// <summary>
        /// Returns an int and also reports a flag through exit; callers that omit
        /// useWPFApplicationWindow pass false.
        /// </summary>
        int Initialize(out bool exit, bool useWPFApplicationWindow = false);
        string XmlStartCommand { get; set; }
        void LocalApplicationProcessStarted();
        bool ExitApplicationOnStateMachineFinished { set; get; }
        void ApplicationStopped();
        void SetApplicationVisible(bool visible);
        bool IsApplicationVisible();

        /// <summary>
        /// The class constraint limits T to reference types, so an implementation is able to return
        /// null.
        /// </summary>
        T GetSupportedInterface<T>() where T : class;

        IDixStateMachine GetCommandStatemachine(IDixCommand command);
        /// <summary>
        /// Answers with a bool whether sourceCommand may run, and hands back an IDixFatalError
        /// through error.
        /// </summary>
        bool CanExecuteCommand(IDixCommand sourceCommand, out IDixFatalError error);
        string RequiredCoreApplicationVersion { get; }
        string RequiredTelveRixVersion { get; }

        bool AutostartApplicationAllowed { get; }

        IDixApplicationInstaller GetApplicationInstaller();

        List<string> IncludeOptionalPackages { get; }
        bool IsApplicationExiting();
        bool IsWPFApplication();
        int ExitCode { get; }
        bool ApplicationDirectoryContainsVersionNumber { get;}
        
        /// <summary>
        /// Untyped slot; callers must cast the value to whatever type was stored in it.
        /// </summary>
        object Data { get; set; }

        void CreateApplicationWindow(ApplicationWindowType windowType);

        void Run();
        string GetRemoteContainerHandle(string parentHandleIn);
        bool RemoveRemoteContainer();
	}
}

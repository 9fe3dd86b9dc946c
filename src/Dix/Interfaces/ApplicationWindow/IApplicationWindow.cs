using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Application;
using TordeRio.Dix.Interfaces.Command;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.Interfaces.ApplicationWindow
{
    /// <summary>
    /// Host window that starts one application and offers menus, toolbars, docking and WPF hosting
    /// for it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IApplicationWindow
    {
        /// <summary>
        /// Sets the application which shall be started by the application window.
        /// This can be done only once!
        /// </summary>
        void SetApplication( Object Application );

		/// <summary>
		/// Loads the XML file specified in XMLFile, containing
		/// specification of how to place/size the window in a dual screen
		/// system, which icon and title text shall be shown in the taskbar.
		/// </summary>
		void SetApplicationWindowConfig( String XMLFile );

		/// <summary>
		/// Adds a command target. The command target shall be the statemachine
		/// we are controlling.
		/// </summary>
        void AddTestCommandTarget( IDixCommandTarget testCommandTarget );

        /// <summary>
        /// Send a config file containing the items (folders and leaves) to be displayed. 
        /// <br /> Setups the Navigation Tree.
        /// </summary>
        /// <param name="ConfigFile">Absolute path to xml configuration file.</param>
        void SetNavigationTreeConfigFile(String ConfigFile);

        /// <summary>
        /// Send a config file containing the items (menu strip and 
        /// tool strip) to be displayed.
        /// <br /> Setups the main menu of the Supervisor.
        /// </summary>
        /// <param name="ConfigFile">Absolute path to xml configuration file.</param>
        void SetMenuStripConfigFile(String ConfigFile);
        /// <summary>
        /// WPF brush, so callers must build it as a System.Windows.Media type rather than a Windows
        /// Forms colour.
        /// </summary>
        void SetMenuStripBackgroundBrush(System.Windows.Media.Brush backgroundBrush);

        /// <summary>
        /// Send a config file containing the buttons of a toolstrip.
        /// </summary>
        /// <param name="ConfigFile">Absolute path to xml configuration file.</param>
        /// <param name="IconsPath">Absolute path to directory where the icons are stored.</param>
        void SetToolStripConfigFile(String ConfigFile, String IconsPath);

        /// <summary>
        /// Enables or disables every named menu entry at once; the same flag applies to the whole
        /// list.
        /// </summary>
        void SetMenuStripEntriesEnabledStatus(List<String> MenuItemsList, Boolean enable);

		/// <summary>
		/// Gets the position of the window.
		/// </summary>
		System.Drawing.Point GetPosition();

		/// <summary>
		/// Gets the size of the window.
		/// </summary>
		System.Drawing.Size GetSize();

		/// <summary>
		/// Sets the window state (minimized, maximized etc.). This
		/// function can be used after the progress window is shown
		/// and before the LogicManager is started to position the 
		/// window or change its shape.
		/// </summary>
        System.Windows.Forms.FormWindowState State { get; set; }

		/// <summary>
		/// Sets the window title. This function can be used after the
		/// progress window is shown
		/// and before the LogicManager is started to set the window title
		/// </summary>
		String WindowTitle	{ get; set; }

		/// <summary>
		/// Sets the window icon. This function can be used after the
		/// progress window is shown
		/// and before the LogicManager is started to set the window icon
		/// </summary>
		System.Drawing.Icon WindowIcon { set; }

		/// <summary>
		/// Executes an user interface command encapsulated in a delegate
		/// </summary>
		/// <param name="delegateIn">A delegate whose args are passed in 
		/// the params object.</param>
		/// <param name="parameters">Each argument has to be passed as 
		/// many times as delegate takes arguments</param>
		/// <param name="wait">True if the calling thread is to wait until 
		/// the command has been executed. It is advisable to set this value to true,
		/// because false will lead to random errors during formatted output!</param>
		/// <param name="error">Equals null if the delegate could be executed properly
		/// be executed, otherwise it contains the exception</param>
		/// <returns>True if the delegate could be executed in time, 
		/// false if not</returns>
		bool ExecuteCommandInvoke( Delegate delegateIn, 
			Object[] parameters, bool wait, out string error );

		/// <summary>
		/// Gets the ApplicationWindow handle. By (de)activating this
		/// window Logic code may control the behavior of the executing window
		/// </summary>
		IntPtr WindowHandle { get; }

        /// <summary>
        /// The same window wrapped as IWin32Window, for use as the owner of Windows Forms dialogs.
        /// </summary>
        System.Windows.Forms.IWin32Window Win32Window { get; }

        /// <summary>
        /// Returns the hook object.
        /// </summary>
        IApplicationWindowHooks WindowHooks { get; }

		/// <summary>
		/// Returns the WPF main visual of the window to allow several
		/// visuals to be hosted under a common ApplicationWindow. Since
		/// adding visuals is only possible from the window's thread
		/// all link-in procedures must be packed into a delegate and
		/// called by ExecuteCommandInvoke
		/// </summary>
		System.Windows.Media.Visual MainVisual { get; }

        /// <summary>
        /// Closes the window.
        /// </summary>
        void CloseWindow();

		/// <summary>
		/// Shows the window from external if it has been closed before
		/// </summary>
		void ShowWindow();

		/// <summary>
		/// Gets or sets Visible = true if window is visible.
		/// </summary>
        bool Visible { get; set; }

		/// <summary>
		/// Gets or sets TopMost = true if window shall be always above
		/// all other windows, set TopMost = false if window is only
		/// active window in WinNT
		/// </summary>
		bool TopMost { get; set; }

		/// <summary>
		/// Docks the ApplicationWindow of this applicationInfo to the WindowToDock
		/// with the specified margin
		/// </summary>
		void DockToWindow( IntPtr WindowToDock, System.Windows.Thickness margin );

	    /// <summary>Docks the application window of this application to the active window of 
        /// the application with the specified name.</summary>
	    /// <param name="WindowToDockProcessName">An application name.</param>
	    /// <seealso cref="DockToWindow(System.Int32,System.Windows.Thickness)"/>
        void DockToWindow( String WindowToDockProcessName, 
			System.Windows.Thickness margin );

	    /// <summary>Docks the application window of this application to the active window of 
        /// the application with the specified id.</summary>
	    /// <param name="WindowToDockProcessID">Id of target application.</param>
	    /// <seealso cref="DockToWindow(System.String,System.Windows.Thickness)"/>
        void DockToWindow( int WindowToDockProcessID, 
			System.Windows.Thickness margin );

		/// <summary>
		/// Gets the menustrip config file.
		/// </summary>
		String GetMenuStripConfigFile();

		/// <summary>
		/// Gets the navigation tree config file.
		/// </summary>
		String GetNavigationTreeConfigFile();
    }
}

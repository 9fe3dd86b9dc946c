using System;
using System.Diagnostics;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using TordeRio.Dix.Tools;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Log
{
	/// <summary>
	/// Extended TraceListener which adds all trace messages to a log file.
	/// Redirect writes are not supported by this trace listener.
	/// </summary>
	[ComVisible(false)]
	public class DixTraceListener : TraceListener
	{
		#region Public

		public static string LogDirectory
		{
			get{
				// A path that starts with a dot is resolved against the folder of the executing
				// assembly, and the directory separator is ensured at the end. With the default
				// ".\Log\", this gives "<assemblyDir>.\Log\", which GetFullPath normalizes.
				if( logDirectory.StartsWith( "." ) )
					return DixTools.AppendDirectorySeparator(Path.GetFullPath(Path.GetDirectoryName( System.Reflection.Assembly.GetExecutingAssembly().Location ) + logDirectory ));
				else
					return logDirectory;
			}
			set
			{ 
				logDirectory = value; 
			}
		}

		/// <summary>Static public property used to specify a collection used to send log relevant informations 
		/// to ILogFileListeners. The implemetation is done as ArrayList, because there is no generic collection available
		/// which is not synchornizing properly. If there is one available Version2.0 this should be used here.
		/// </summary>
		public static ArrayList LogFileListeners = null;

		/// <summary>This static property is used to remove old log files. Old log files are removed from the log directory as soon as a logfile is opened.
		/// If there are more then MaxFileCount log files exists the older an this count will be removed from the drive.
		/// <C>MaxFileCount=-1</C> means that no log files will be removed.
		/// </summary>
		public static int MaxFileCount = -1;

		/// <summary>This static property is used to generate the name of the logfile. The filename consists of the LogFilePrefix
		/// followed by a time string and  the file extension <C>*.log</C>.
		/// </summary>
		public static string LogFilePrefix = "Dix";

		/// <summary>
		/// Shared by all instances. CheckDailyWriter sets it to false and CheckMinuteWriter to
		/// true, and it also decides which file mask is used.
		/// </summary>
		static bool FileNameWithTime = false;

		/// <summary>This static property returns the full qualified name of the actual opend logfile.
		/// </summary>
		public static string CurrentLogFile = "";

		static DixTraceListener Listener = null;

		/// <summary>This method initializes the DixTraceListener by creating the static instance and adding them
		/// to the TraceListener-collection. When starting the DixTraceListener old log files will be removed if <see cref="MaxFileCount"/>
		/// is set to positive value and <code>Trace.AutoFlush</code> will be set to true.
		/// </summary>
		public static void Start()
		{
			// Start is idempotent: a second call keeps the existing listener.
			if( Listener != null )
				return;

			Listener = new DixTraceListener();
			System.Diagnostics.Trace.Listeners.Add( Listener );

			// Every trace write is flushed at once, so the log survives a crash, at the cost of
			// speed.
			System.Diagnostics.Trace.AutoFlush = true;
		}
		/// <summary>This method returns <code>true</code> if DixTraceListener is initialized otherwise <code>false</code>.
		/// </summary>
		public static bool IsStarted()
		{
			return Listener != null;
		}
		/// <summary>This method clears the IOExceptions. After calling this method, WriteMessage calls could generate 
		/// IOExceptions again. If they are not set to generate a MessageBox this exceptions are cached an the DixTraceListener is deactivated.
		/// </summary>
		public static void ClearIOExceptions()
		{
			if( Listener == null )
				return;

			// Once this is cleared, the next write reopens the file, because the writer was set to
			// null when the exception was processed.
			Listener.IOExceptionOccured = false;
		}

		/// <summary>This method shuts down the DixTraceListener. If the static member is not set this method has no effect.
		/// The log file will be closed an the TraceListener will be removed from the Trace.Listeners.
		/// </summary>
		public static void Stop()
		{
			if( Listener == null )
				return;

			System.Diagnostics.Trace.Listeners.Remove( Listener );
			// Close marks the instance as closed for good; after that, only a new Start creates a
			// fresh listener.
			Listener.Close();
			Listener = null;
		}

		/// <summary>
		/// This method will delete the current log file. The DixTraceListener will be closed and reopen with a new log file.
		/// If the DixTraceListener is not initialized this method has no effect.
		/// </summary>
		public static void DeleteFile()
		{
			if( Listener == null )
				return;

			// The path is copied before Stop, because Start assigns CurrentLogFile a new value
			// when it creates the writer.
			string logFilePath = CurrentLogFile;
			if( File.Exists( logFilePath ) )
			{
				// The writer has to be closed first, or the open handle would block File.Delete.
				Stop();
				File.Delete( logFilePath );
				// Start opens the writer lazily, so the new file is created only on the next trace
				// write.
				Start();
			}
		}
		/// <summary>
		/// This method opens the current log file in Notepad++ if it is installed, otherwise in NotePad.
		/// </summary>
		public static bool ShowLogFile()
		{
			string logFilePath = CurrentLogFile;
            if (File.Exists(logFilePath))
            {
                try
                {
                    // firstly search for installation folder in registry
                    string value = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Notepad++", null, null);

                    if (value != null)
                    {
                        string execPath = Path.Combine(value, "Notepad++.exe");

                        if (File.Exists(execPath))
                        {
                            // The path is quoted because log file names contain spaces, such as
                            // the time part.
                            System.Diagnostics.Process.Start(execPath, "\"" + logFilePath + "\"");
                            return true;
                        }
                    }

                    // couldn't find in registry, so try the default folder
                    string default_path = @"C:\Program Files\Notepad++";
                    default_path = Path.Combine(default_path, "Notepad++.exe");

                    if (File.Exists(default_path))
                    {
                        System.Diagnostics.Process.Start(default_path, "\"" + logFilePath + "\"");
                        return true;
                    }

                    DixTools.LaunchApp("Notepad.exe", logFilePath);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message, "Log");
                }

                // Returns true whenever the file exists, even if launching the editor failed.
                return true;
            }
            return false;
        }

		/// <summary>
		/// If set the listener is added to the <see cref="LogFileListeners"/> collection after initialisation of the static member.
		/// </summary>
		/// <param name="listener">The listener to add.</param>
		public static void AddLogFileListener( ILogFileListener listener )
		{
			if( listener == null )
				return;

			// The list is created on the first add and dropped again when the last listener is
			// removed, so null means there are no listeners.
			if( LogFileListeners == null )
				LogFileListeners = new ArrayList();

			LogFileListeners.Add( listener );
		}
		/// <summary>
		/// If set the listener is removed from the <see cref="LogFileListeners"/> collection and the static member is deinitialised if no element is 
		/// remaned in <see cref="LogFileListeners"/>.
		/// </summary>
		/// <param name="listener">The listener to remove.</param>
		public static void RemoveLogFileListener( ILogFileListener listener )
		{
			if( listener == null )
				return;

			if( LogFileListeners == null )
				return;

			LogFileListeners.Remove( listener );

			// Setting the list to null lets WriteMessage skip the listener loop completely.
			if( LogFileListeners.Count == 0 )
				LogFileListeners = null;
		}

		#endregion

		#region Construction

		private void Init( string name )
		{
			this.Name = name;
		}

		string LineSeparator = "\r\n";
		/// <summary>
		/// True turns an IOException into silent deactivation; false shows a message box and ends
		/// the process.
		/// </summary>
		bool DisableLoggingOnIOException = true;
		public DixTraceListener()
		{
			Init( "DixTraceListener" );
			// The variable DixTraceWriteToConsole=TRUE, in any case, mirrors the log to the
			// console. The named constructor skips this check.
			string value = Environment.GetEnvironmentVariable( "DixTraceWriteToConsole" );
			if( value != null && value.ToUpper() == "TRUE" )
				DixTraceWriteToConsole = true;

		}
		public DixTraceListener( string name )
		{
			Init( name );
		}

		/// <summary>
		/// Checks if message should be logged 
		/// writes message to log
		/// </summary>
		public override void Write( string message )
		{
			// Locking on the instance serializes writes from many threads so that lines do not
			// interleave.
			lock( this )
			{
				WriteMessage( message, false );
			}
		}

		/// <summary>
		/// Flushes buffers to drive
		/// </summary>
		/// <example>Example: C++ COM- or unmanaged dll send Message to Logfile:<br/>
		/// <CODE>
		/// String message = "Message to Logfile" + '\xA';
		/// System.Diagnostics.Trace.WriteLine( message );
		/// </CODE>
		/// </example>
		public override void Flush()
		{
            // This is read without the lock. A flush that races with an IOException can still run
            // and fail, and that failure is caught below.
            if (IOExceptionOccured)
                return;

			lock( this )
			{
				try
				{
					if( Writer != null )
						Writer.Flush();
					base.Flush();
				}
				catch( IOException ioe )
				{
					ProcessIOException( ioe );
				}
				catch( System.Exception )
				{
				}
			}
		}

		/// <summary>
		/// Checks if message should be logged 
		/// writes message to log
		/// </summary>
		public override void WriteLine( string message )
		{
			lock( this )
			{
				WriteMessage( message, true );
			}
		}

		/// <summary>
		/// This is the per-minute rollover variant; WriteMessage uses only CheckDailyWriter.
		/// </summary>
		bool CheckMinuteWriter( DateTime dt )
		{
			if( Closed )
				return false;

			if( this.Writer == null || dt.Minute != CurrentTime.Minute )
			{
				CurrentTime = dt;
				FileNameWithTime = true;
				CreateWriter();
			}

			if( Writer == null )
				return false;

			return true;
		}

		bool CheckDailyWriter( DateTime dt )
		{
			if( Closed )
				return false;

			// A new file is opened on the first write and whenever the date changes.
			if( this.Writer == null || dt.Date != CurrentTime.Date )
			{
				CurrentTime = dt;
				FileNameWithTime = false;
				CreateWriter();
			}

			if( Writer == null )
			{
				// A writer that could not be opened stops logging for good, unless an IOException
				// stopped it: then ClearIOExceptions lets the next write open it again.
				if( !IOExceptionOccured )
					Closed = true;
				return false;
			}
			return true;
		}


		/// <summary>
		/// Writes message to log file.
		/// </summary>
		private void WriteMessage( string message, bool newline )
		{
			try
			{
				// After an IOException, all writes are dropped until ClearIOExceptions is called.
				if( IOExceptionOccured )
					return;

				DateTime dt = DateTime.Now;

				// This may call CreateWriter, which writes the creation line by calling
				// WriteMessage again; at that point the writer already exists, so there is no
				// loop.
				if( !CheckDailyWriter( dt ) )
					return;

				StringBuilder sb = new StringBuilder();

				// Example timestamp: "2024.03.07 14:05:09:123 " with the date, or "14:05:09:123 "
				// without it.
				if( this.LogDateEnabled )
					sb.Append( dt.ToString( "yyyy.MM.dd HH:mm:ss:fff " ) );
				else
					sb.Append( dt.ToString( "HH:mm:ss:fff " ) );

				if( Thread.CurrentThread.Name == null || Thread.CurrentThread.Name == "" )
					sb.Append( string.Format( "[{0}] ", Thread.CurrentThread.ManagedThreadId.ToString( "X4" ) ) );
				else
					sb.Append( string.Format( "[{0}] ", Thread.CurrentThread.Name ) );

				sb.Append( message );
				if( newline )
					sb.Append( LineSeparator );

				try
				{
					// File write errors are swallowed here, so only IOExceptions thrown while
					// opening the writer reach ProcessIOException.
					Writer.Write( sb );
				}
				catch( Exception )
				{
				}
				if( DixTraceWriteToConsole )
					Console.Write( sb );

				// process logFileListener
				if( DixTraceListener.LogFileListeners != null )
				{
					// Listeners run inside the lock. A listener that traces again on the same
					// thread re-enters this method, because the lock is reentrant.
					foreach( ILogFileListener listener in DixTraceListener.LogFileListeners )
					{
						listener.WriteLine( sb.ToString() );
					}
				}

				// This counts characters, not bytes, so it does not match the file size once the
				// text has multi-byte characters.
				Length += sb.Length;
			}
			catch( IOException ioe )
			{
				ProcessIOException( ioe );
			}
			catch( Exception ex )
			{
				// This logs through Trace, which calls this listener again; the outer lock is
				// reentrant, so it does not deadlock. An error while that trace is written is
				// dropped, so an error that repeats (a listener that always throws) is traced once.
				if( WritingException )
					return;
				WritingException = true;
				try
				{
					DixTrace.WriteException( ex, "DixTraceListener" );
				}
				finally
				{
					WritingException = false;
				}
			}
		}

        /// <summary>
		/// Closes writer.
		/// </summary>
		/// <seealso cref="System.Diagnostics.TraceListener.Close()"/>
		public override void Close()
		{
			lock( this )
			{
				CloseWriter();
				Closed = true;
				base.Close();
			}
		}

		private void CloseWriter()
		{
			if( Writer != null )
			{
                Writer.Flush();
				Writer.Close();
				Writer = null;
			}
		}
		#endregion

		#region Static helper

		/// <summary>
		/// Computes logfilename from date given as parameter. Uses LogFileName as prefix.
		/// </summary>
		/// <param name="dt">DateTime which determines log file name.</param>
		static public string GetLogFileName( DateTime dt )
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( Path.GetFullPath( LogDirectory ) );

            char dirSep = Path.DirectorySeparatorChar;
			// The check uses LogDirectory and not the full path, so a separator is added only when
			// the configured value lacks one.
			if( !LogDirectory.EndsWith( dirSep.ToString( ) ) )
                sb.Append(dirSep);
			sb.Append( LogFilePrefix );
			if( FileNameWithTime )
				sb.Append( dt.ToString( "yyyy.MM.dd HH-mm-ss" ) );
			else
				sb.Append( dt.ToString( "yyyy.MM.dd" ) );
			sb.Append( ".log" );
			
			return sb.ToString();
		}

		/// <summary>
		/// Computes logfilename filter.
		/// </summary>
		static public string GetLogFileMask()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( LogFilePrefix );
			if( FileNameWithTime )
				sb.Append( "????.??.?? ??-??-??" );
			else
				sb.Append( "????.??.??" );
			sb.Append( ".log" );

			return sb.ToString();
		}

		/// <summary>
		/// Deletes the log files in the log directory taking TraceListener.MaxFileCount into account. 
		/// If TraceListener.MaxFileCount is less than 2 (default -1) this method has no effect.
		/// Scans the log directory for log files. Deletes oldest files if there are
		/// more than TraceListener.MaxFileCount. Filenames are in the following pattern:
		///   Prefix yyyy.MM.dd.log
		///   Prefix yyyy.MM.dd HH-mm-ss.log
		/// </summary>
		static public void DeleteOldLogFiles()
		{
			// Counts below 2 mean keep everything, so at least the current file and one older file
			// always remain.
			if( MaxFileCount < 2 )
				return;

			DeleteOldLogFiles( MaxFileCount );

		}
		/// <summary>
		/// Deletes old log files in the log directory.
		/// </summary>
		/// <param name="count">How many log files should be kept.</param>
		static public void DeleteOldLogFiles( int count )
		{
			if( count < 2 )
				return;

			// Calling the overload with a count also changes the global limit used by later
			// rollovers.
			MaxFileCount = count;

			try
			{
				string[] logFiles = Directory.GetFiles( LogDirectory, GetLogFileMask() );

				int maxtoremain = MaxFileCount;

				if( logFiles.Length > maxtoremain )
				{
					// Because the date in the name is yyyy.MM.dd, ordinal name order is also
					// chronological order, so the oldest files come first.
					Array.Sort( logFiles ); // correct sorted by name

					// Example: 12 files with MaxFileCount 10 delete the two oldest.
					int countToDelete = logFiles.Length - maxtoremain;

					for( int i = 0; i < countToDelete; i++ )
						try
						{
							// Files that are locked or have no permission are skipped, so more
							// files than the limit can remain.
							File.Delete( logFiles[i] );
						}
						catch { }
				}
			}
			catch { }
		}
		#endregion

		#region Privat

		private void ProcessIOException( IOException ex )
		{
			if( DisableLoggingOnIOException )
			{
				IOExceptionOccured = true;
				if( Writer != null )
				{
					try
					{
						Writer.Close();
					}
					catch { }
					Writer = null;
				}
			}
			else
			{
				// This path shows a dialog from whatever thread was logging and then ends the
				// process with exit code -9876.
				MessageBox.Show( string.Format( "{0}\n{1}", ex.Message, LogDirectory ), "ERROR" );
				System.Windows.Forms.Application.Exit();
				System.Windows.Forms.Application.ExitThread();
				Environment.Exit( -9876 );
			}
		}

		private void CreateWriter()
		{
			CloseWriter();
			try
			{
				// A missing log directory is created, so the first write works on a clean install.
				if( !Directory.Exists( LogDirectory ) )
				{
					Directory.CreateDirectory( LogDirectory );
				}

				CurrentLogFile = GetLogFileName( CurrentTime );
				Length = 0;
				FileInfo fileInfo = new FileInfo( CurrentLogFile );
				bool writeprefix = true;
				// The creation line is written only to new files; appending to an existing file
				// from the same day leaves it out.
				if( fileInfo.Exists )
				{
					Length = fileInfo.Length;
					writeprefix = false;
				}
				// AppendText creates the file if needed and appends UTF-8 without truncating.
				Writer = File.AppendText( CurrentLogFile );
				if( writeprefix && Writer != null )
				{
					WriteMessage( "Creationdate: " + DateTime.Now.ToString( "yyyy.MM.dd" ), true );
				}
			}
			catch( IOException ioe )
			{
				ProcessIOException( ioe );
			}
			catch 
			{
				Closed = true;
				return;
			}

			// Pruning runs after each new file opens, so the file just created counts toward
			// MaxFileCount.
			DeleteOldLogFiles();
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Closes writer.
		/// </summary>
		/// <seealso cref="System.Diagnostics.TraceListener.Close()"/>
		protected override void Dispose( bool disposing )
		{
			// base.Dispose is not called here; Close handles the base cleanup.
			if( disposing )
			{
				CloseWriter();
			}
		}

		#endregion

		DateTime CurrentTime;
		public bool LogDateEnabled;


		static private string logDirectory = ".\\Log\\";

		// DixTraceListener
		private long Length;			
		private StreamWriter Writer;	
		bool Closed = false;
		bool IOExceptionOccured = false;
		bool WritingException = false;
		bool DixTraceWriteToConsole = false;
	}

	#region LogFileListener
	/// <summary>
	/// Triggered for each Log-File-Message. Please see DixTraceListener.AddLogFileListener () and DixTraceListener.RemoveLogFileListener () for usage.
	/// </summary>
	public delegate void LogFileMessageHandler( string message );

	// The interface for listeners on writes to the log file is ILogFileListener in ILogFileListener.cs.
	#endregion
	
}

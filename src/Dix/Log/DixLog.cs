/*
 * Formats messages and byte dumps and sends them to System.Diagnostics.Trace, so every registered
 * trace listener receives them. The trace category is taken from the module name of the assembly
 * that created the instance. The WriteLine overloads catch any error and return an empty string.
 * The Dump overloads let errors propagate.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using TordeRio.Dix.Tools;
using System.Runtime.InteropServices;
using TordeRio.Dix.Interfaces.Log;

namespace TordeRio.Dix.Log
{
	[ComVisible(false)]
	public class DixLog : IDixLog
	{
		private HexDump dump;
		string context; // usually the name of the assembly
		public DixLog()
		{
			// GetCallingAssembly gives the assembly whose code called this constructor, not this
			// one.
			context = Path.GetFileNameWithoutExtension( Assembly.GetCallingAssembly().ManifestModule.Name );
			// Only the part after the last dot is kept, e.g. module "Suite.Parts.Motor.dll"
			// becomes "Suite.Parts.Motor" and then "Motor".
			int lastIndex = context.LastIndexOf( "." );
			if( lastIndex >= 0 )
				context = context.Substring( lastIndex + 1 );
			dump = new HexDump();
		}
		public string Context
		{
			get{ return context; }
		}

		public string WriteLine( string format, params object[] args )
		{
			try
			{
				// With no arguments the format is used as is, so braces in a plain message are not
				// read as placeholders.
				string write = args.Length == 0
					? format
					: string.Format( format, args );

				System.Diagnostics.Trace.WriteLine( write, Context );
				return write;
			}
			catch
			{
				return "";
			}
		}

		public string WriteLine( DixLogEventType eventType, string format, params object[] args )
		{
			try
			{
				string write = args.Any()
					? string.Format( format, args )
					: format;

				// The trace line reads "<eventType>-<message>", but the caller gets the message
				// without that prefix.
				var sb = new StringBuilder( eventType.ToString() );
				sb.Append( "-" );
				sb.Append( write );

				System.Diagnostics.Trace.WriteLine( sb.ToString(), Context );

				return write;
			}
			catch
			{
				return "";
			}
		}

		public string WriteException( Exception ex )
		{
			// Only one level of inner exception is included.
			string message = string.Format( "{0}\nSource: {1}\n{2}",
				ex.Message, ex.Source, ex.StackTrace );

			if( ex.InnerException != null )
			{
				var inner = ex.InnerException;
				message += string.Format( "\nInnerException: {0}\nSource: {1}\n{2}",
					inner.Message, inner.Source, inner.StackTrace );
			}

			// No arguments are passed, so braces in the message or stack trace are written
			// literally.
			return WriteLine( DixLogEventType.Exception, message );
		}

		public string Dump( string format, byte[] bytes, params object[] args )
		{
			// Here string.Format always runs and is not caught, so literal braces in format must
			// be doubled.
			string desc = string.Format( format, args );
			string dumpOutput = this.dump.Dump( bytes );

			string output = desc + "\r\n" + dumpOutput;

            System.Diagnostics.Trace.Write( output, Context );

			return output;
		}

		public string Dump( byte[] bytes, int offset, int len, string format, params object[] args )
		{
			string desc = string.Format( format, args );
			string dumpOutput = this.dump.Dump( bytes, offset, len );

			string output = desc + "\r\n" + dumpOutput;

            System.Diagnostics.Trace.Write( output, Context );

			return output;
		}

		public string Dump( DixLogEventType eventType, string format, byte[] bytes, params object[] args )
		{
			StringBuilder sb = new StringBuilder( eventType.ToString() );
			sb.Append( "-" );
			sb.Append( string.Format( format, args ) );

			sb.Append( "\r\n" );
			sb.Append( this.dump.Dump( bytes ) );

			string output = sb.ToString();

			System.Diagnostics.Trace.Write( output, Context );

			return output;

		}
	}

}

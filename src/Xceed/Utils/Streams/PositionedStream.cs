/*
 * Forward-only wrapper that reports a logical Position for a non-seekable stream. The position
 * starts at a given value and grows by each byte read or written through the wrapper. Seeking,
 * setting the position, Length and SetLength all throw. Disposing closes the inner stream unless
 * Transient is set.
 */
using System;
using System.IO;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  internal class PositionedStream : Stream
  {
    private bool m_disposed = false;

    private Stream m_innerStream;
    private long m_position;
    private bool m_transient;

    public PositionedStream( Stream stream, long position )
    {
      if( stream == null )
        throw new ArgumentNullException( "stream" );

      if( position < 0 )
        throw new ArgumentOutOfRangeException( "position", position, "The starting position cannot be less than zero." );

      // Only non-seekable inner streams are accepted; a seekable one throws here.
      if( stream.CanSeek )
        throw new ArgumentException( "The inner stream cannot be seekable.", "stream" );

      m_innerStream = stream;
      m_position = position;
    }

    public PositionedStream( Stream stream )
      : this( stream, 0 )
    {
    }

    public bool Transient
    {
      get { return m_transient; }
      set { m_transient = value; }
    }

    public override bool CanSeek
    {
      get { return false; }
    }

    public override bool CanRead
    {
      get { return m_innerStream.CanRead; }
    }

    public override bool CanWrite
    {
      get { return m_innerStream.CanWrite; }
    }

    public Stream InnerStream
    {
      get { return m_innerStream; }
    }

    public override long Length
    {
      get
      {
        throw new NotSupportedException( "Cannot get the length of a non-seekable stream." );
      }
    }

    /// <summary>
    /// Example: starting at 100, a Read that returns 30 followed by a Write of 5 gives a Position
    /// of 135.
    /// </summary>
    public override long Position
    {
      get { return m_position; }
      set
      {
        throw new NotSupportedException( "Cannot change the position of a non-seekable stream." );
      }
    }

    public override void Flush()
    {
      m_innerStream.Flush();
    } // Flush

    public override int Read( byte[] buffer, int offset, int count )
    {
      int bytesRead = 0;

#pragma warning disable 1058
      // The finally block adds bytesRead even on the normal return. If the inner Read throws,
      // bytesRead is still 0 and the position stays unchanged.
      try
      {
        bytesRead = m_innerStream.Read( buffer, offset, count );
        return ( bytesRead );
      } //try
      finally
      {
        m_position += bytesRead;
      }
#pragma warning restore 1058
    } //Read

    public override int ReadByte()
    {
      int val = m_innerStream.ReadByte();
      // A value of -1 marks end of stream, so the position advances only on a real byte.
      if( val != -1 )
        m_position++;

      return ( val );
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      throw new NotSupportedException( "Cannot change the position of a non-seekable stream." );
    } //Seek

    public override void SetLength( long value )
    {
      throw new NotSupportedException( "Cannot set the length of this stream." );
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      m_innerStream.Write( buffer, offset, count );
      // Added only after the inner write returns, so a failed write leaves the position untouched.
      // The full count is taken as written.
      m_position += count;
    } //Write

    public override void WriteByte( byte value )
    {
      m_innerStream.WriteByte( value );
      m_position++;
    }

    protected override void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        if( disposing )
        {
          // When Transient is true the inner stream is left open. A call with disposing false
          // never closes it either.
          if( !m_transient )
            m_innerStream.Close();
        } //if ( disposing )

        m_innerStream = null;
        m_disposed = true;
      } //if( !m_disposed )
    } //Dispose

    private void CheckIfDisposed()
    {
      if( m_disposed )
      {
        throw new ObjectDisposedException( "PositionedStream",
          "Cannot access a stream once it has been closed." );
      } //if( m_disposed )	    
    } //CheckIfDisposed
  } //PositionedStream
}

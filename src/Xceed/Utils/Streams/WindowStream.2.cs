/*
 * Presents a range of another stream as a stream of its own. Positions are counted from a start
 * offset in the inner stream and are capped at a fixed length, unless that length is -1. Reads,
 * writes, seeks and position changes are passed to the inner stream by adding or subtracting the
 * start offset, and reads and seeks are clamped to the window. CheckInnerStream runs before most
 * operations to detect that the inner stream's position was moved outside the window by other
 * code. Dispose(true) also closes the inner stream.
 */
using System;
using System.IO;

using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  internal class WindowStream : Stream
  {

    /// <summary>
    /// Throws when the inner position is before the window start or, for a bounded window, past its
    /// end; a position exactly at the end is allowed.
    /// </summary>
    private void CheckInnerStream()
    {
      if( ( m_innerStream.Position < m_beginOffset )
        || ( ( m_length != -1 )
        && ( m_innerStream.Position > checked( m_beginOffset + m_length ) ) ) )
      {
        throw new IOException( "The inner stream of the WindowStream has been accessed directly, preventing the WindowStream from working properly." );
      }
    }

    #region Constructors (3) 

    public WindowStream( Stream inner, long offset, long length )
    {
      if( inner == null )
      {
        throw new ArgumentNullException( "inner" );
      }

      m_innerStream = inner;
      m_beginOffset = offset;
      m_length = length;

      // A seekable inner stream has its position clamped into the window; for example, offset 100,
      // length 50 and inner position 200 moves it to 150. A non-seekable stream must already be
      // inside the window, or the check below throws.
      if( m_innerStream.CanSeek )
      {
        if( m_innerStream.Position < offset )
        {
          m_innerStream.Position = offset;
        }
        else if( ( length != -1 )
          && ( m_innerStream.Position > checked( offset + length ) ) )
        {
          m_innerStream.Position = checked( offset + length );
        }
      }

      this.CheckInnerStream();
    }

    /// <summary>
    /// Starts the window at the inner stream's current position.
    /// </summary>
    public WindowStream( Stream inner, long length )
      : this( inner, inner.Position, length )
    {
    }

    /// <summary>
    /// Covers the rest of the inner stream from its current position, fixing the length at
    /// construction time instead of using -1.
    /// </summary>
    public WindowStream( Stream inner )
      : this( inner, inner.Position, checked( inner.Length - inner.Position ) )
    {
    }

    #endregion Constructors 


    #region Properties (4) 

    public override bool CanRead
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.CanRead;
      }
    }

    public override bool CanSeek
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.CanSeek;
      }
    }

    public override bool CanWrite
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.CanWrite;
      }
    }

    public override long Length
    {
      get
      {
        this.CheckIfDisposed();

        // -1 marks an unbounded window whose length follows the inner stream's length.
        if( m_length == -1 )
        {
          if( m_innerStream.CanSeek )
          {
            return checked( m_innerStream.Length - m_beginOffset );
          }
          else
          {
            throw new NotSupportedException( "Cannot get the length of this non-seekable stream." );
          }
        }
        else
        {
          return m_length;
        }
      }
    }

    public override long Position
    {
      get
      {
        this.CheckIfDisposed();
        this.CheckInnerStream();

        return checked( m_innerStream.Position - m_beginOffset );
      }
      set
      {
        this.CheckIfDisposed();

        if( value < 0 )
        {
          ExceptionHelper.ThrowArgumentOutOfRangeException( "Position", value,
            "The posision in the stream cannot be set to a negative value." );
        }
        // A value equal to m_length is allowed, so the position can sit at the end of the window.
        if( ( m_length != -1 ) && ( value > m_length ) )
        {
          ExceptionHelper.ThrowArgumentOutOfRangeException( "Position", value,
            "The position in the stream cannot be set beyond the end of the stream." );
        }

        m_innerStream.Position = checked( value + m_beginOffset );
      }
    }

    #endregion Properties 


    #region Methods (14) 

    // Public Methods (8) 

    public override void Flush()
    {
      this.CheckIfDisposed();

      m_innerStream.Flush();
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      this.CheckIfDisposed();
      this.CheckInnerStream();

      if( !Enum.IsDefined( typeof( SeekOrigin ), origin ) )
      {
        ExceptionHelper.ThrowArgumentOutOfRangeException( "origin", origin,
          "The seek origin is not a valid SeekOrigin member." );
      }

      // absolutePos is the target measured from the window start; offset is rewritten so that the
      // inner Seek, with the original origin, lands on that same spot.
      long absolutePos = 0;

      switch( origin )
      {
        case SeekOrigin.Begin:
          absolutePos = offset;
          // Seeking from Begin on the inner stream needs the window start added.
          offset = checked( offset + m_beginOffset );
          break;
        case SeekOrigin.Current:
          absolutePos = checked( m_innerStream.Position - m_beginOffset + offset );
          break;
        case SeekOrigin.End:
          if( m_length != -1 )
          {
            absolutePos = checked( m_length + offset );
            // Turns an offset from the window end into one from the inner end. For example, inner
            // length 300, begin 100 and length 50 leave 150 bytes after the window, so -10 becomes
            // -160, landing at inner 140, which is window position 40.
            offset = checked( offset - ( ( m_innerStream.Length - m_beginOffset ) - m_length ) );
          }
          else
          {
            absolutePos = checked( m_innerStream.Length - m_beginOffset + offset );
          }
          break;
      }

      // Targets outside the window are clamped instead of rejected: offset is shifted by the
      // overshoot so the seek lands on the window's start or end.
      if( absolutePos < 0 )
      {
        offset = checked( offset - absolutePos );
      }
      else if( ( m_length != -1 ) && ( absolutePos > m_length ) )
      {
        offset = checked( offset - ( absolutePos - m_length ) );
      }

      // Converts the inner result back into a window position.
      return checked( m_innerStream.Seek( offset, origin ) - m_beginOffset );
    }

    public override void SetLength( long value )
    {
      this.CheckIfDisposed();
      this.CheckInnerStream();

      m_innerStream.SetLength( checked( m_beginOffset + value ) );

      // A bounded window takes the new length; an unbounded one already follows the inner length.
      if( m_length != -1 )
      {
        m_length = value;
      }
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();
      this.CheckInnerStream();

      if( !this.CanRead )
      {
        throw new NotSupportedException( "The WindowStream object does not support reading." );
      }
      if( buffer == null )
      {
        throw new ArgumentNullException( "buffer" );
      }
      if( offset < 0 )
      {
        ExceptionHelper.ThrowArgumentOutOfRangeException( "offset", offset,
          "The offset cannot be less than zero." );
      }
      if( count < 0 )
      {
        ExceptionHelper.ThrowArgumentOutOfRangeException( "count", count,
          "The count cannot be less than zero." );
      }
      if( count > checked( ( buffer.Length - offset ) ) )
      {
        ExceptionHelper.ThrowArgumentOutOfRangeException( "count", count,
          "The count exceeds the buffer's remaining length after offset." );
      }

      // Shortens the read so it stops at the window end; for example, length 50, position 45 and
      // count 10 give count 5. At the end, count becomes 0 and Read returns 0.
      if( ( m_length != -1 ) && ( checked( m_innerStream.Position - m_beginOffset + count ) > m_length ) )
      {
        count = checked( ( int )( m_length - ( m_innerStream.Position - m_beginOffset ) ) );
      }

      return m_innerStream.Read( buffer, offset, count );
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();
      this.CheckInnerStream();

      if( !this.CanWrite )
      {
        throw new NotSupportedException( "The WindowStream object does not support writing." );
      }
      if( buffer == null )
      {
        throw new ArgumentNullException( "buffer" );
      }
      if( offset < 0 )
      {
        ExceptionHelper.ThrowArgumentOutOfRangeException( "offset", offset,
          "The offset cannot be less than zero." );
      }
      if( count < 0 )
      {
        ExceptionHelper.ThrowArgumentOutOfRangeException( "count", count,
          "The count cannot be less than zero." );
      }
      if( count > checked( ( buffer.Length - offset ) ) )
      {
        ExceptionHelper.ThrowArgumentOutOfRangeException( "count", count,
          "The count exceeds the buffer's remaining length after offset." );
      }

      // Writes are not limited to the window. A bounded window grows by however much the write
      // extended the inner stream, which is zero when it only overwrote existing bytes.
      long oldEndOfStream = ( m_length != -1 ) ? m_innerStream.Length : 0;

      m_innerStream.Write( buffer, offset, count );

      if( m_length != -1 )
      {
        m_length = checked( m_length + ( m_innerStream.Length - oldEndOfStream ) );
      }
    }

    // Protected Methods (2) 

    protected override void Dispose( bool disposing )
    {
      // Keeps a second Dispose, or the finalizer, from closing the inner stream again.
      if( !m_disposed )
      {
        // When called from the finalizer, the inner stream is left alone, since it may already
        // have been finalized.
        if( disposing )
        {
          m_innerStream.Close();
        }

        m_innerStream = null;

        m_disposed = true;
      }
    }

    private void CheckIfDisposed()
    {
      if( m_disposed )
      {
        throw new ObjectDisposedException( "WindowStream", "Cannot access a stream once it has been closed." );
      }
    }

    #endregion Methods 


    #region Constructors (2) 

    private WindowStream() { }

    ~WindowStream()
    {
      Dispose( false );
    }

    #endregion Constructors 


    #region Variable Declarations

    private bool m_disposed;
    private Stream m_innerStream;
    /// <summary>
    /// Absolute inner-stream position where the window starts.
    /// </summary>
    private long m_beginOffset;
    /// <summary>
    /// Window length, or -1 for a window that ends at the inner stream's end; Write and SetLength
    /// adjust it.
    /// </summary>
    private long m_length;

    #endregion Variable Declarations
  }
}

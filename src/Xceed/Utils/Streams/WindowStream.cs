/*
 * Exposes a slice of another stream that starts at a fixed byte offset in it, so positions, seeks
 * and reads are relative to that start. A length of -1 makes the slice open-ended, running to the
 * end of the inner stream. Otherwise reads stop at the slice end and seeks are clamped into it.
 * The inner stream's position is shared state, so each position-dependent call first runs
 * CheckInnerStream to verify it still lies inside the slice. Disposing the window closes the inner
 * stream.
 */
using System;
using System.IO;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  internal class WindowStream : Stream
  {
    private bool m_disposed;
    private Stream m_innerStream;
    /// <summary>
    /// Absolute position in the inner stream that maps to window position 0.
    /// </summary>
    private long m_beginOffset;
    /// <summary>
    /// Window length in bytes, or -1 for an open-ended window whose length follows the inner
    /// stream.
    /// </summary>
    private long m_length;

    public WindowStream( Stream inner, long offset, long length )
    {
      if( inner == null )
      {
        throw new ArgumentNullException( "inner" );
      }

      m_innerStream = inner;
      m_beginOffset = offset;
      m_length = length;

      // For a seekable inner stream, its current position is pulled into the slice: before the
      // start it moves to offset, past a bounded end it moves to offset + length. Example: with
      // offset 100 and length 50, an inner position of 200 becomes 150. A non-seekable inner
      // stream must already be inside the slice, or CheckInnerStream throws.
      if( m_innerStream.CanSeek )
      {
        if( m_innerStream.Position < offset )
        {
          m_innerStream.Position = offset;
        }
        else if( length != -1 && m_innerStream.Position > checked( offset + length ) )
        {
          m_innerStream.Position = checked( offset + length );
        }
      }

      this.CheckInnerStream();
    }

    /// <summary>
    /// The window starts at the inner stream's current position.
    /// </summary>
    public WindowStream( Stream inner, long length )
      : this( inner, inner.Position, length )
    {
    }

    /// <summary>
    /// The window runs from the current position to the inner stream's current end, so its length
    /// is fixed at construction rather than -1.
    /// </summary>
    public WindowStream( Stream inner )
      : this( inner, inner.Position, checked( inner.Length - inner.Position ) )
    {
    }

    private WindowStream()
    {
    }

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

        // An open-ended window reports the inner length minus the start offset, which needs a
        // seekable inner stream.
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

        return m_length;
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

        // Valid window positions run from 0 to the length inclusive. The value is shifted by the
        // start offset before it reaches the inner stream.
        if( value < 0 )
        {
          ArgumentOutOfRangeExceptions.ThrowArgumentOutOfRangeException( "Position", value, "The posision in the stream cannot be set to a negative value." );
        }

        if( m_length != -1 && value > m_length )
        {
          ArgumentOutOfRangeExceptions.ThrowArgumentOutOfRangeException( "Position", value, "The position in the stream cannot be set beyond the end of the stream." );
        }

        m_innerStream.Position = checked( value + m_beginOffset );
      }
    }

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
        ArgumentOutOfRangeExceptions.ThrowArgumentOutOfRangeException( "origin", origin, "The seek origin is not a valid SeekOrigin member." );
      }

      // winPos is the target in window coordinates and is used only for clamping. offset is
      // rewritten so it can be passed to the inner Seek with the same origin.
      long winPos = 0;

      switch( origin )
      {
        case SeekOrigin.Begin:
          winPos = offset;
          // Write-Range is inner-offset + offset
          offset = checked( offset + m_beginOffset );
          break;
        case SeekOrigin.Current:
          winPos = checked( ( m_innerStream.Position - m_beginOffset ) + offset );
          break;
        case SeekOrigin.End:
          if( m_length != -1 )
          {
            winPos = checked( m_length + offset );
            // For a bounded window, the window end lies (inner length - start - window length)
            // bytes before the inner end, so offset is pulled back by that gap. Example: inner
            // length 1000, start 100, window 500 gives a gap of 400. End with -10 becomes inner
            // End with -410, which is absolute 590 and window position 490.
            offset = checked( offset - ( ( m_innerStream.Length - m_beginOffset ) - m_length ) );
          }
          else
          {
            winPos = checked( ( m_innerStream.Length - m_beginOffset ) + offset );
          }

          break;
      }

      // Targets outside the window are clamped to its edges by shifting offset by the overshoot,
      // so an out-of-range seek does not throw. Example: a window position of -5 adds 5 to offset
      // and lands on window position 0.
      if( winPos < 0 )
      {
        offset = checked( offset - winPos );
      }
      else if( m_length != -1 && winPos > m_length )
      {
        offset = checked( offset - ( winPos - m_length ) );
      }

      // The inner seek returns an absolute position, which is converted back to a window position.
      return checked( m_innerStream.Seek( offset, origin ) - m_beginOffset );
    }

    public override void SetLength( long value )
    {
      this.CheckIfDisposed();
      this.CheckInnerStream();

      // The inner stream is resized to end at start + value. An open-ended window keeps -1 and
      // follows the new inner length.
      m_innerStream.SetLength( checked( m_beginOffset + value ) );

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
        ArgumentOutOfRangeExceptions.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
      }

      if( count < 0 )
      {
        ArgumentOutOfRangeExceptions.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
      }

      if( count > checked( buffer.Length - offset ) )
      {
        ArgumentOutOfRangeExceptions.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );
      }

      // If this stream has a set length, don't allow reading beyond it.
      if( m_length != -1 && checked( ( m_innerStream.Position - m_beginOffset ) + count ) > m_length )
      {
        // count shrinks to the bytes left before the window end. Example: window length 50 at
        // window position 45 with count 20 reads at most 5.
        count = checked( (int)( m_length - ( m_innerStream.Position - m_beginOffset ) ) );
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
        ArgumentOutOfRangeExceptions.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
      }

      if( count < 0 )
      {
        ArgumentOutOfRangeExceptions.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
      }

      if( count > checked( buffer.Length - offset ) )
      {
        ArgumentOutOfRangeExceptions.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );
      }

      // Inner length is captured only for bounded windows. The window then grows by exactly the
      // bytes this write appended to the inner stream, and overwriting existing bytes leaves the
      // length unchanged.
      long originalInnerLength = ( m_length != -1 ) ? m_innerStream.Length : 0;

      m_innerStream.Write( buffer, offset, count );

      if( m_length != -1 )
      {
        m_length = checked( m_length + ( m_innerStream.Length - originalInnerLength ) );
      }
    }

    protected override void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        if( disposing )
        {
          // Closing the window also closes the inner stream, so callers must not keep using that
          // stream afterwards.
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

    /// <summary>
    /// The finalizer path only flags the instance disposed; it does not touch the inner stream.
    /// </summary>
    ~WindowStream()
    {
      this.Dispose( false );
    }

    /// <summary>
    /// Throws IOException when the inner position lies before the start or, for a bounded window,
    /// past start + length. Read, Write, Seek, SetLength and the Position getter rely on this
    /// check.
    /// </summary>
    private void CheckInnerStream()
    {
      if( m_innerStream.Position < m_beginOffset ||
          ( m_length != -1 && m_innerStream.Position > checked( m_beginOffset + m_length ) ) )
      {
        // The inner stream was modified from somewhere else, and the count is off.
        throw new IOException( "The inner stream of the WindowStream has been accessed directly, preventing the WindowStream from working properly." );
      }
    }
  }
}

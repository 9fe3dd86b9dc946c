using System;
using System.IO;
using Xceed.Utils;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  // Combines a leading buffer with a stream.
  internal class CombinedStream : Stream
  {
    private CombinedStream()
    {
    }

    /// <summary>
    /// Reads return the bytes of buffer first, then the rest of inner from its position at
    /// construction. Positions count from the first leading byte.
    /// </summary>
    public CombinedStream( byte[] buffer, Stream inner )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( inner == null )
        throw new ArgumentNullException( "inner" );

      m_innerStream = inner;
      try
      {
        // Non-seekable streams may throw here; the initial position then stays 0.
        m_initialPosition = inner.Position;
      }
      catch
      {
      }
      m_leadingBytes = buffer;
    }

   ~CombinedStream()
    {
      this.Dispose( false );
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
      // There is no reason to write to a CombinedStream.
      get{ return false; }
    }

    public override long Length
    {
      get
      {
        this.CheckIfDisposed();

        //The length of the inner stream must be available to perform the calculation.
        if( m_innerStream.Length < m_initialPosition )
          throw new NotSupportedException( "The length of the inner stream must be greater than its initial position." );

        // Example: 10 leading bytes, inner length 100, initial position 40 gives 10 + 100 - 40 =
        // 70.
        return m_leadingBytes.Length + m_innerStream.Length - m_initialPosition;
      }
    }

    public override long Position
    {
      get
      {
        this.CheckIfDisposed();

        //The position of the inner stream must be available to perform the calculation.
        long innerStreamPosition = m_innerStream.Position;
        if( innerStreamPosition < m_initialPosition )
          throw new NotSupportedException( "The inner stream's current position must be greater than its initial position." );

        //If all the leading bytes have not been read yet, skip the calculation and return the number of leading bytes that have been read.
        if( m_leadingBytesRead != m_leadingBytes.Length )
          return m_leadingBytesRead;

        return m_leadingBytesRead + ( innerStreamPosition - m_initialPosition );
      }
      set
      {
        this.CheckIfDisposed();

        if( this.CanSeek == false )
          throw new NotSupportedException( "The inner stream is not seekable" );

        if( value < 0 )
          throw new NotSupportedException( "Cannot seek before the beginning of the stream." );

        if( value < m_leadingBytes.Length )
        {
          //Seek within the leading bytes.
          m_leadingBytesRead = (int)value;
          m_innerStream.Position = m_initialPosition;
        }
        else
        {
          //Seek to a position past the leading bytes in the inner stream.
          m_leadingBytesRead = m_leadingBytes.Length;
          // Example: 10 leading bytes, initial position 40, value 25 places the inner stream at
          // 55.
          m_innerStream.Position = value - m_leadingBytes.Length + m_initialPosition;
        }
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

      if( this.CanSeek == false )
        throw new NotSupportedException( "The inner stream is not seekable" );

      switch( origin )
      {
        case SeekOrigin.Begin:
          this.Position = offset;
          break;

        case SeekOrigin.End:
          this.Position = this.Length + offset;
          break;

        case SeekOrigin.Current:
          this.Position = this.Position + offset;
          break;
      }

      return this.Position;
    }

    public override void SetLength( long value )
    {
      this.CheckIfDisposed();

      if( value < 0 )
        ExceptionThrower.ThrowArgumentOutOfRangeException( "value", value, "The length of the stream must be greater than zero." );

      if( value < m_leadingBytes.Length )
      {
        // Shortening into the leading bytes drops everything read from the inner stream after its
        // initial position.
        m_innerStream.SetLength( m_initialPosition );
        byte[] newLeadingBytes = new byte[ value ];
        if( value > 0 )
          System.Array.Copy( m_leadingBytes, 0, newLeadingBytes, 0, (int)value );
        m_leadingBytes = newLeadingBytes;

        // Keeps the read count within the shortened leading bytes.
        if( m_leadingBytesRead > value )
          m_leadingBytesRead = (int)value;
      }
      else
      {
        m_innerStream.SetLength( value - m_leadingBytes.Length + m_initialPosition );
      }
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      if( this.CanRead == false )
        throw new NotSupportedException( "The inner stream does not support reading." );

      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 )
        ExceptionThrower.ThrowArgumentOutOfRangeException( "offset", offset, "The offset must be greater than zero." );

      if( count < 0 )
        ExceptionThrower.ThrowArgumentOutOfRangeException( "count", count, "Count must be greater than zero." );

      if( count > buffer.Length - offset )
        ExceptionThrower.ThrowArgumentOutOfRangeException( "count", count, "Count must be less than the buffer's remaining length after the specified offset." );

      // A read never spans both parts; it returns only leading bytes until they run out, so
      // callers may get fewer bytes than asked.
      if( m_leadingBytesRead < m_leadingBytes.Length )
      {
        if( ( m_leadingBytes.Length - m_leadingBytesRead ) < count )
          count = m_leadingBytes.Length - m_leadingBytesRead;

        Array.Copy( m_leadingBytes, m_leadingBytesRead, buffer, offset, count );
        m_leadingBytesRead = m_leadingBytesRead + count;
        return count;
      }
      else
      {
        return m_innerStream.Read( buffer, offset, count );
      }
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      throw new NotSupportedException( "A CombinedStream object does not support writing." );
    }

    protected override void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        // Flushing may fail on a broken inner stream; disposal continues regardless.
        try
        {
          //Ensure that the inner stream is flushed.
          this.Flush();
        }
        catch
        {
        }

        // The inner stream is closed only on explicit disposal, not from the finalizer, since it
        // may already be finalized.
        if( disposing )
          m_innerStream.Close();

        m_innerStream = null;
        m_leadingBytes = null;
        m_disposed = true;
      }
    }

    private void CheckIfDisposed()
    {
      if( m_disposed )
        throw new ObjectDisposedException( "CombinedStream", "Cannot access a stream once it has been closed." );
    }

    private bool m_disposed;
    private Stream m_innerStream;
    private byte[] m_leadingBytes = null;
    private long m_initialPosition = 0;
    private int m_leadingBytesRead = 0;
  }

  // This stream should contain another stream that has had a footer added to it. An
  // object should only need this if the footer varies in size depending on something that
  // is getting output at the same time, such as a checksum.

  internal class ReservedFooterStream : Stream
  {
    public ReservedFooterStream( Stream innerStream )
    {
      if( innerStream == null )
        throw new ArgumentNullException( "innerStream" );

      m_innerStream = innerStream;
    }

    ~ReservedFooterStream()
    {
      this.Dispose( false );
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
        return m_innerStream.Length;
      }
    }

    public override long Position
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.Position;
      }

      set
      {
        this.CheckIfDisposed();
        m_innerStream.Position = value;
      }
    }

    public Stream InnerStream
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream;
      }
    }

    public int ReservedFooter
    {
      get
      {
        this.CheckIfDisposed();
        return m_reservedFooter;
      }
      set
      {
        this.CheckIfDisposed();

        if( value < 0 )
          ExceptionThrower.ThrowArgumentOutOfRangeException( "ReservedFooter", value, "The reserved footer size must be greater than zero." );

        // The footer size can only be set before any read has buffered footer bytes; changing it
        // afterwards would break the held-back bytes.
        if( m_bufferedFooterSize != 0 )
          throw new NotSupportedException( "An attempt was made to set the reserved footer twice." );

        m_reservedFooter = value;

        //Allocate the buffer used for mid-flight buffering of the footer.
        m_bufferedFooter = new byte[value];
      }
    }

    public bool Transient
    {
      get
      {
        this.CheckIfDisposed();
        return m_transient;
      }

      set
      {
        this.CheckIfDisposed();
        m_transient = value;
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
      return m_innerStream.Seek( offset, origin );
    }

    public override void SetLength( long value )
    {
      this.CheckIfDisposed();
      m_innerStream.SetLength( value );
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      if( m_endOfStream )
        return 0;

      int totalBytesRead = 0;
      if( m_reservedFooter == 0 )
      {
        totalBytesRead = m_innerStream.Read( buffer, offset, count );
      }
      else
      {
        byte[] targetBuffer = buffer;
        int targetOffset = offset;
        int targetCount = count;
        bool useInternalBuffer = false;

        //Trick the inner stream into reading more bytes than we really want, and then
        //buffer away the reserved footer that we read by chance.
        if( count <= m_reservedFooter )
        {
          //If the reader is asking for no more bytes than the reserved footer of the Stream,
          //we should not surpass the number of bytes that were requested. The reserved footer
          //bytes left in the buffer will be used to fill the buffer on the next Read().
          targetBuffer = new byte[ m_reservedFooter + count ];
          targetOffset = 0;
          targetCount = m_reservedFooter + count;
          useInternalBuffer = true;
        }

        //Try to get some data from the buffered footer.
        if( m_bufferedFooterSize > 0 )
        {
          Array.Copy( m_bufferedFooter, 0, targetBuffer, targetOffset, m_bufferedFooterSize );
          targetOffset = targetOffset + m_bufferedFooterSize;
          targetCount = targetCount - m_bufferedFooterSize;
        }

        totalBytesRead = m_bufferedFooterSize;
        // Loops because a single inner Read may return fewer bytes than asked; only a zero result
        // ends the loop.
        while( targetCount > 0 )
        {
          int innerBytesRead = m_innerStream.Read( targetBuffer, targetOffset, targetCount );
          if( innerBytesRead == 0 )
            break;

          totalBytesRead = totalBytesRead + innerBytesRead;
          targetOffset = targetOffset + innerBytesRead;
          targetCount = targetCount - innerBytesRead;
        }

        // Fewer bytes than the footer means the stream cannot even hold its footer, so this is
        // treated as an error rather than end of data.
        if( totalBytesRead < m_reservedFooter )
          throw new IOException( "There is not enough data in the stream." );

        //Save the footer that was read.
        Array.Copy( targetBuffer, targetOffset - m_reservedFooter, m_bufferedFooter, 0, m_reservedFooter );
        m_bufferedFooterSize = m_reservedFooter;
        // Example: footer 4, 2 buffered bytes plus 10 new bytes gives 12, so 8 are returned and
        // the last 4 are kept.
        totalBytesRead = totalBytesRead - m_reservedFooter;

        //Only copy the data to the argument's buffer if we used an internal buffer.
        if( useInternalBuffer )
        {
          Array.Copy( targetBuffer, 0, buffer, offset, totalBytesRead );
        }
      }

      // Once a read yields no data bytes, every later Read returns 0 without touching the inner
      // stream.
      if( totalBytesRead == 0 )
        m_endOfStream = true;

      return totalBytesRead;
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      m_innerStream.Write( buffer, offset, count );
    }

    /// <summary>
    /// Copies the held-back trailing bytes into buffer and returns their count; meaningful once
    /// reading has reached the end.
    /// </summary>
    public int GetFooter( byte[] buffer, int index )
    {
      this.CheckIfDisposed();

      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( index < 0 )
        ExceptionThrower.ThrowArgumentOutOfRangeException( "index", index, "The index cannot be less than zero." );

      // The caller's buffer must hold the whole reserved footer starting at index.
      if( (buffer.Length - index) < ReservedFooter )
        throw new ArgumentException( "The buffer cannot hold all the buffered footer.", "buffer" );

      if( ReservedFooter > 0 )
      {
        Array.Copy( m_bufferedFooter, 0, buffer, index, ReservedFooter );
      }
      return ReservedFooter;
    }

    protected override void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        if( disposing )
        {
          //Do not dispose the inner stream if this stream is transient. The creator call will
          //take care of handling the inner stream and this stream.
          if( m_transient == false )
            m_innerStream.Close();
        }

        m_innerStream = null;
        m_disposed = true;
      }
    }

    private void CheckIfDisposed()
    {
      if( m_disposed )
        throw new ObjectDisposedException( "TransientStream", "Cannot access a stream once it has been closed." );

      // The inner stream is set to null on dispose, so this also catches use of a stream with no
      // inner stream.
      if( m_innerStream == null )
        throw new InvalidOperationException( "An attempt was made to dispose of a non-initialized FormattedChecksumStream." );
    }

    private bool m_disposed;
    private Stream m_innerStream;
    private int m_reservedFooter = 0;

    //The values used for when the footer needs to be buffered mid-flight.
    //These fields would only come into play if the reserved footer had were set to something other than zero.
    private byte[] m_bufferedFooter = null;
    private int m_bufferedFooterSize = 0;

    private bool m_transient = false;
    private bool m_endOfStream = false;
  }
}

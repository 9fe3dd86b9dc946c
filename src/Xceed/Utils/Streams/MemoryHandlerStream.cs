/*
 * Wraps another stream and passes every call through to it, except that reading and writing can
 * each be refused by flags fixed at construction. Seeking, length and position changes go through
 * regardless of those flags. Disposing the wrapper raises ClosingStream, with the wrapper as
 * sender, instead of closing the inner stream. After that the inner reference is dropped and every
 * member throws ObjectDisposedException.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Xceed.Utils.Streams
{
  internal class MemoryHandlerStream : Stream
  {
    /// <summary>
    /// Handlers run once when the stream is disposed explicitly; null when none are attached.
    /// </summary>
    private ClosingStreamEventHandler m_closingStream;
    private bool m_disposed;
    private Stream m_innerStream;
    /// <summary>
    /// Both flags default to true, but the public constructor always overwrites them.
    /// </summary>
    private bool m_allowRead = true;
    private bool m_allowWrite = true;

    public MemoryHandlerStream( Stream innerStream, bool allowRead, bool allowWrite )
    {
      if( innerStream == null )
      {
        throw new ArgumentNullException( "innerStream" );
      }

      m_innerStream = innerStream;
      m_allowRead = allowRead;
      m_allowWrite = allowWrite;
    }

    /// <summary>
    /// Private, so code outside the class must use the public constructor, which rejects a null
    /// inner stream.
    /// </summary>
    private MemoryHandlerStream()
    {
    }

    public override bool CanRead
    {
      get
      {
        this.CheckIfDisposed();

        // Reports readable only when the flag allows it and the inner stream can also read; a
        // false from either side wins.
        return m_allowRead && m_innerStream.CanRead;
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

        return m_allowWrite && m_innerStream.CanWrite;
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

      // Checked after the disposed test, so a closed stream reports ObjectDisposedException even
      // when reading is also forbidden.
      if( !m_allowRead )
      {
        throw new NotSupportedException( "This transient stream does not permit reading." );
      }

      return m_innerStream.Read( buffer, offset, count );
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      if( !m_allowWrite )
      {
        throw new NotSupportedException( "This transient stream does not permit writing." );
      }

      m_innerStream.Write( buffer, offset, count );
    }

    public override int ReadByte()
    {
      this.CheckIfDisposed();

      if( !m_allowRead )
      {
        throw new NotSupportedException( "This transient stream does not permit reading." );
      }

      return m_innerStream.ReadByte();
    }

    public override void WriteByte( byte value )
    {
      this.CheckIfDisposed();

      if( !m_allowWrite )
      {
        throw new NotSupportedException( "This transient stream does not permit writing." );
      }

      m_innerStream.WriteByte( value );
    }

    public event ClosingStreamEventHandler ClosingStream
    {
      // Synchronized locks on this instance, so concurrent subscribers do not lose updates to the
      // delegate field.
      [MethodImpl( MethodImplOptions.Synchronized )]
      add
      {
        m_closingStream += value;
      }
      [MethodImpl( MethodImplOptions.Synchronized )]
      remove
      {
        m_closingStream -= value;
      }
    }

    protected override void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        // The event fires only on an explicit Dispose or Close. The finalizer path passes false
        // and skips it, because other managed objects must not be touched from a finalizer.
        if( disposing && m_closingStream != null )
        {
          m_closingStream( this, new EventArgs() );
        }

        // This class leaves the inner stream open. Clearing the reference and setting the flag
        // make later calls fail in CheckIfDisposed.
        m_innerStream = null;
        m_disposed = true;
      }
    }

    private void CheckIfDisposed()
    {
      if( m_disposed )
      {
        throw new ObjectDisposedException( "TransientStream", "Cannot access a stream once it has been closed." );
      }
    }

    ~MemoryHandlerStream()
    {
      // Runs only if Dispose was never called; it marks the instance disposed without raising
      // ClosingStream.
      this.Dispose( false );
    }
  }
}

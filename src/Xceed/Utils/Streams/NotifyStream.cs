/*
 * Wraps another stream and raises events as data passes through it. Read forwards to the inner
 * stream and then reports the bytes actually read, while Write validates its arguments and reports
 * the bytes before forwarding them. Disposing closes the inner stream unless Transient is set,
 * then raises ClosingStream. One args instance holding the constructor's user data is reused for
 * every notification. Reading and writing can each be switched off for good, which makes CanRead
 * or CanWrite false and the matching method throw.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  internal class NotifyStream : Stream
  {
    private bool m_preventRead = false;
    private bool m_preventWrite = false;

    public event ReadingFromStreamEventHandler ReadingFromStream
    {
      // Synchronized accessors lock on the instance while changing the delegate.
      [MethodImpl( MethodImplOptions.Synchronized )]
      add
      {
        this.ReadingFromStreamEvent += value;
      }
      [MethodImpl( MethodImplOptions.Synchronized )]
      remove
      {
        this.ReadingFromStreamEvent -= value;
      }
    }
    /// <summary>
    /// Backing delegate; it is null while no handler is attached.
    /// </summary>
    private ReadingFromStreamEventHandler ReadingFromStreamEvent;

    public event WritingToStreamEventHandler WritingToStream
    {
      [MethodImpl( MethodImplOptions.Synchronized )]
      add
      {
        this.WritingToStreamEvent += value;
      }
      [MethodImpl( MethodImplOptions.Synchronized )]
      remove
      {
        this.WritingToStreamEvent -= value;
      }
    }
    private WritingToStreamEventHandler WritingToStreamEvent;

    public event ClosingStreamEventHandler ClosingStream
    {
      [MethodImpl( MethodImplOptions.Synchronized )]
      add
      {
        this.ClosingStreamEvent += value;
      }
      [MethodImpl( MethodImplOptions.Synchronized )]
      remove
      {
        this.ClosingStreamEvent -= value;
      }
    }
    private ClosingStreamEventHandler ClosingStreamEvent;

    private bool m_disposed = false;

    private Stream m_innerStream;
    /// <summary>
    /// Shared by every notification of this stream, so handlers must not keep Buffer, Offset or
    /// Count after returning. These are reset to null and zero once the handler finishes.
    /// </summary>
    private DataNotifyStreamArgs m_notifyStreamArgs;
    /// <summary>
    /// When true, disposing leaves the inner stream open for its owner.
    /// </summary>
    private bool m_transient;

    public NotifyStream( Stream inner, object userData )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      m_innerStream = inner;
      m_notifyStreamArgs = new DataNotifyStreamArgs( userData );
    }

    // This method prevents the reading of the stream, for example if a 
    // subribed event receiever does not want the read event fired anymore.
    // Once this method is called, it cannot be undone.
    public void PreventRead()
    {
      m_preventRead = true;
    }

    public override bool CanRead
    {
      get
      {
        this.CheckIfDisposed();
        // Both the prevent flag and the inner stream's capability must allow reading.
        return ( !m_preventRead && m_innerStream.CanRead );
      }
    }

    public override bool CanSeek
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.CanSeek;
      }
    } //CanSeek

    // This method prevents the writing of the stream, for example if a 
    // subribed event receiever does not want the write event fired anymore.
    // Once this method is called, it cannot be undone.
    public void PreventWrite()
    {
      m_preventWrite = true;
    }
    public override bool CanWrite
    {
      get
      {
        this.CheckIfDisposed();
        return ( !m_preventWrite && m_innerStream.CanWrite );
      }
    } //CanWrite

    public override long Length
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.Length;
      }
    } //Length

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
    }//Position

    public Stream InnerStream
    {
      // Not checked for disposal, so it returns null once the stream is disposed.
      get { return m_innerStream; }
    }

    public bool Transient
    {
      get { return m_transient; }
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
    } //Flush

    public override long Seek( long offset, SeekOrigin origin )
    {
      this.CheckIfDisposed();
      return m_innerStream.Seek( offset, origin );
    } //Seek

    public override void SetLength( long value )
    {
      this.CheckIfDisposed();
      m_innerStream.SetLength( value );
    } //SetLength

    public override int Read( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      // Goes through CanRead so that an earlier PreventRead call, possibly made from an event
      // handler, makes this throw. Argument checks are left to the inner stream.
      if( !this.CanRead )
        throw new NotSupportedException( "The NotifyStream object does not support reading." );

      int readBytes = m_innerStream.Read( buffer, offset, count );

      // Raised after the inner read with the actual byte count, which is 0 at end of stream.
      // Example: a request for 4096 bytes that returns 100 reports Offset equal to offset and
      // Count 100.
      this.OnReadingFromStream( buffer, offset, readBytes );

      return readBytes;
    } //Read

    public override void Write( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      if( !this.CanWrite )
        throw new NotSupportedException( "The NotifyStream object does not support writing." );

      // Replicating all standard FileStream.Write argument validation.
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );

      if( count < 0 )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );

      // Comparing against buffer.Length - offset cannot overflow int the way offset + count could.
      // It also rejects an offset past the end: with length 10 and offset 12 the right side is -2,
      // so any count throws.
      if( count > ( buffer.Length - offset ) )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

      // Handlers run only after every argument check passes and before the data reaches the inner
      // stream. If a handler throws, nothing is written.
      this.OnWritingToStream( buffer, offset, count );

      m_innerStream.Write( buffer, offset, count );
    }//Write

    /// <summary>
    /// On this path Dispose(false) neither closes the inner stream nor raises ClosingStream; it
    /// only marks the instance disposed.
    /// </summary>
    ~NotifyStream()
    {
      this.Dispose( false );
    }

    protected override void Dispose( bool disposing )
    {
      // This guard makes a second Dispose or Close call do nothing.
      if( !m_disposed )
      {
        if( disposing )
        {
          if( !m_transient )
            m_innerStream.Close();

          // Raised after the inner stream is closed, unless it is transient, with the shared args
          // whose buffer fields are already empty.
          this.OnClosingStream();
        } //if ( disposing )

        // Clearing the reference and setting the flag make every checked member throw
        // ObjectDisposedException from now on.
        m_innerStream = null;
        m_disposed = true;
      } //if( !m_disposed )
    } //Dispose

    private void CheckIfDisposed()
    {
      if( m_disposed )
      {
        throw new ObjectDisposedException( "NotifyStream",
          "Cannot access a stream once it has been closed." );
      } //if( m_disposed )	    
    } //CheckIfDisposed

    protected virtual void OnReadingFromStream( byte[] buffer, int offset, int count )
    {
      // Copied to a local so that a handler removed on another thread between the null test and
      // the call cannot cause a null invocation.
      ReadingFromStreamEventHandler eventHandler = this.ReadingFromStreamEvent;
      if( eventHandler != null )
      {
        m_notifyStreamArgs.SetBuffer( buffer, offset, count );
        eventHandler( this, m_notifyStreamArgs );
        m_notifyStreamArgs.ResetBuffer();
      }
    } //OnReadingFromStream

    protected virtual void OnWritingToStream( byte[] buffer, int offset, int count )
    {
      WritingToStreamEventHandler eventHandler = this.WritingToStreamEvent;
      if( eventHandler != null )
      {
        m_notifyStreamArgs.SetBuffer( buffer, offset, count );
        eventHandler( this, m_notifyStreamArgs );
        m_notifyStreamArgs.ResetBuffer();
      }
    } //OnWritingToStream

    protected virtual void OnClosingStream()
    {
      ClosingStreamEventHandler eventHandler = this.ClosingStreamEvent;
      if( eventHandler != null )
        eventHandler( this, m_notifyStreamArgs );
    } //OnClosingStream
  } //NotifyStream
}

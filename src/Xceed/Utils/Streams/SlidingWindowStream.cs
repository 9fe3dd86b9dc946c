using System;
using Xceed.Utils.Exceptions;
using System.IO;
using System.Collections.Generic;

namespace Xceed.Utils.Streams
{
  /// <summary>
  /// Read-only stream that keeps the most recently loaded bytes in a ring of fixed-size buffers.
  /// The reader can move backward within them through SeekFromCurrentPosition. Buffers leaving the
  /// window can first be written to DiscardedDataStream.
  /// </summary>
  internal class SlidingWindowStream : Stream
  {
    private Stream m_innerStream;
    private bool m_transient;

    // m_relativePositions and m_currentPositionNode are used to track all the
    // relative positions in the sequence of bytes that have gone through the Stream.
    // A relative position of 0 is the current read position, then all relative 
    // positions are relative to it. Relative positions are represented by LinkedListNode<long>() opaque handles.
    private LinkedList<long> m_relativePositions;

    /// <summary>
    /// Oldest buffer first. m_buffers.Last is always the one being filled from the inner stream.
    /// </summary>
    private LinkedList<byte[]> m_buffers;
    private int m_bufferSize;
    /// <summary>
    /// bufferSize * numBuffers, for example 8192 * 9 = 73728 bytes with the defaults. The product
    /// must fit in an int.
    /// </summary>
    private int m_totalBufferSize;
    /// <summary>
    /// Bytes filled so far in the last buffer.
    /// </summary>
    private int m_lastBufferOffset;
    /// <summary>
    /// Read position relative to the end of the loaded data, never above 0. For example, -300 means
    /// 300 loaded bytes have not yet been returned by Read.
    /// </summary>
    private int m_bufferOffset;
    private LinkedListNode<byte[]> m_currentBufferNode;
    /// <summary>
    /// Offset in m_currentBufferNode where the next Read copies from. m_currentBufferSize is how
    /// many bytes of that node are valid.
    /// </summary>
    private int m_currentBufferOffset;
    private int m_bytesUsed; // used to track how many bytes have ben loaded in the LinkedList of buffers
    private int m_currentBufferSize;

    private Stream m_discardedDataStream;
    private int m_discardedDataStartingOffset; // so we know where in the buffer to start copying data to the backing up stream, if defined.
    /// <summary>
    /// Total bytes written to the discarded data stream.
    /// </summary>
    private long m_discardedCount;

    // constructors
    public SlidingWindowStream( Stream inner )
      : this( inner, 8 * 1024, 9 )
    {
    }

    public SlidingWindowStream( Stream inner, int bufferSize, int numBuffers )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      if( bufferSize <= 0 )
        throw new ArgumentException( "The buffer size must be larger than zero", "bufferSize" );

      if( numBuffers <= 0 )
        throw new ArgumentException( "The number of buffers must be larger than zero", "numBuffers" );

      m_innerStream = inner;
      m_bufferSize = bufferSize;
      m_buffers = new LinkedList<byte[]>();
      m_totalBufferSize = bufferSize * numBuffers;

      for( int i = 0; i < numBuffers; i++ )
        m_buffers.AddLast( new byte[ bufferSize ] );
    }

    protected override void Dispose( bool explicitDispose )
    {
      if( m_innerStream != null )
      {
        if( explicitDispose && !m_transient )
          m_innerStream.Close();

        m_discardedDataStream = null;
        m_innerStream = null;
        m_currentBufferNode = null;
        m_buffers.Clear();

        if( m_relativePositions != null )
          m_relativePositions.Clear();
      }
    }

    private void CheckIfDisposed()
    {
      if( m_innerStream == null )
      {
        throw new ObjectDisposedException( this.GetType().Name,
          "Cannot access a stream once it has been closed." );
      }
    }

    // Methods relating to the SlidingWindowStream
    public bool Transient
    {
      get { return m_transient; }
      set { m_transient = value; }
    } //Transient

    public Stream InnerStream
    {
      get { return m_innerStream; }
    } // InnerStream

    public Stream DiscardedDataStream
    {
      get { return m_discardedDataStream; }
      set
      {
        m_discardedDataStream = value;
        m_discardedDataStartingOffset = ( m_bytesUsed + m_bufferOffset ); // the offset to any bytes in the current buffer that may have already been read before the DiscardedDataStream is set
      }
    } //DiscardedDataStream

    /// <summary>
    /// Copies the already read part of the window, up to the current read position, to the
    /// discarded data stream. The read position ends where it started.
    /// </summary>
    public int FlushWindowToDiscardedDataStream()
    {
      return this.FlushWindowToDiscardedDataStream( null, m_discardedDataStream );
    }

    public int FlushWindowToDiscardedDataStream( object startingPosition )
    {
      return this.FlushWindowToDiscardedDataStream( startingPosition, m_discardedDataStream );
    }

    public int FlushWindowToDiscardedDataStream( object startingPosition, Stream discardedDataStream )
    {
      int numBytesCopied = 0;

      if( discardedDataStream == null )
        throw new ArgumentNullException( "discardedDataStream" );

      // We set a relative position at the current stream position
      object currentStreamPosition = this.AddRelativePosition();
      long data = 0;

      // Move to the sliding window's maximum negative offset (or to the starting position, if defined, whichever occurs first)
      if( startingPosition == null )
      {
        // Goes back over every loaded byte already read. For example, with 1000 bytes loaded and
        // 200 unread, m_bufferOffset is -200 and data is -800.
        data = -( m_bytesUsed + m_bufferOffset );
      }
      else
      {
        data = this.GetRelativePosition( startingPosition );

        // A handle's value is how many bytes the reader has advanced past it, so a handle marked
        // 300 bytes ago seeks back 300.
        if( data <= m_bytesUsed + m_bufferOffset ) // note: we check that data (the starting position) is still within the flushable section of the window (only the previously read, but unflushed, window is flushable); otherwise, we use m_bytesUsed
        {
          data = -data;
        }
        else
        {
          data = -( m_bytesUsed + m_bufferOffset );
        }
      }

      this.SeekFromCurrentPosition( data );

      // We know that all will be flushed as we are moving the whole buffer of m_bytesUsed (to the discarded data stream)
      byte[] buff = new byte[ m_bufferSize ];
      int bytesToMove = (int)( -this.GetRelativePosition( currentStreamPosition ) );

      // Move the whole buffer we used for read
      while( bytesToMove > 0 )
      {
        int bytesToRead = Math.Min( buff.Length, bytesToMove );
        int bytesRead = this.Read( buff, 0, bytesToRead );

        discardedDataStream.Write( buff, 0, bytesRead );
        bytesToMove -= bytesRead;
        numBytesCopied += bytesRead;
      }

      // Removed so later reads stop updating it.
      this.RemoveRelativePosition( currentStreamPosition );
      return numBytesCopied;
    }

    // Methods relating to the relative positions used in the SlidingWindowStream.
    // A position of 0 means "right at the start of the future .Read()ied bytes".
    // We store all sorts of references to definite positions in the stream and then
    // using the .SeekFromCurrentPosition() method, can return to that position.
    // Note that these values are all "transient" and thus are not valid to the
    // backing stream after this stream is Disposed.
    public long GetRelativePosition( object relativePosition )
    {
      // A handle's value grows with every byte read and shrinks with backward seeks. A positive
      // value is that many bytes behind the read position.
      LinkedListNode<long> handle = relativePosition as LinkedListNode<long>;

      if( handle == null )
        throw new ArgumentException( "The handle is invalid.", "relativePosition" );

      return handle.Value;
    }//GetRelativePosition

    public long SetRelativePosition( object relativePosition, long value )
    {
      LinkedListNode<long> handle = relativePosition as LinkedListNode<long>;

      if( handle == null )
        throw new ArgumentException( "The handle is invalid.", "relativePosition" );

      long previousValue = handle.Value;
      handle.Value = value;
      return previousValue;
    }

    public object AddRelativePosition()
    {
      return this.AddRelativePosition( 0 );
    } //AddRelativePosition

    /// <summary>
    /// The new handle marks the read position offset by initialValue. It is updated on every Read
    /// until removed.
    /// </summary>
    public object AddRelativePosition( long initialValue )
    {
      LinkedListNode<long> relativePositionNode = new LinkedListNode<long>( initialValue );

      if( m_relativePositions == null )
        m_relativePositions = new LinkedList<long>();

      m_relativePositions.AddLast( relativePositionNode );

      return relativePositionNode;
    }

    public long RemoveRelativePosition( object relativePosition )
    {
      LinkedListNode<long> handle = relativePosition as LinkedListNode<long>;

      if( handle == null )
        throw new ArgumentException( "The handle is invalid.", "relativePosition" );

      long oldValue = handle.Value;
      // LinkedList.Remove throws InvalidOperationException for a node not in this list, for
      // example one removed twice.
      m_relativePositions.Remove( handle );
      return oldValue;
    }

    /// <summary>
    /// Returns to the marked position: a handle of 300 seeks back 300 bytes and leaves the handle
    /// at 0.
    /// </summary>
    public void SeekFromCurrentPosition( object relativePosition )
    {
      long thePos = this.GetRelativePosition( relativePosition );
      this.SeekFromCurrentPosition( -thePos );
    }//SeekFromCurrentPosition

    /// <summary>
    /// offset is relative to the read position. A target inside the loaded window moves among the
    /// buffers. A target past the loaded data reads bytes. A target further back than the window
    /// throws.
    /// </summary>
    public void SeekFromCurrentPosition( long offset )
    {
      long newOffset = offset + m_bufferOffset;

      // For example, with 1000 bytes loaded and 200 unread, offsets from -800 to +200 stay in this
      // branch.
      if( ( newOffset <= 0 ) && ( ( -newOffset ) <= m_bytesUsed ) )
      {
        // this is within our existing buffer
        int newPosition = ( int )offset;
        m_bufferOffset = ( int )newOffset;

        int nextBufferOffset;

        // Walks nodes until the offset lands inside one. A node before the current one is always
        // full, so its size is m_bufferSize.
        while( true )
        {
          nextBufferOffset = m_currentBufferOffset + newPosition;
          if( nextBufferOffset < 0 )
          {
            // negative seek - go to previous node
            newPosition = nextBufferOffset;
            m_currentBufferNode = m_currentBufferNode.Previous;
            m_currentBufferOffset = m_bufferSize;
            m_currentBufferSize = m_bufferSize;
          }
          else
          if( nextBufferOffset <= m_bufferSize )
          {
            // offset is vaild
            break;
          }
          else
          {
            // positive seek - go to next node
            newPosition -= m_bufferSize - m_currentBufferOffset;
            m_currentBufferNode = m_currentBufferNode.Next;
            m_currentBufferOffset = 0;

            // Only the last node can be partly filled.
            if( m_currentBufferNode == m_buffers.Last )
            {
              m_currentBufferSize = m_lastBufferOffset;
            }
            else
            {
              m_currentBufferSize = m_bufferSize;
            }
          }
        }

        m_currentBufferOffset = nextBufferOffset;
        // Handles shift by the same offset so they keep marking the same bytes.
        this.UpdateStreamPositions( ( int )offset );
      }
      else
      if( newOffset > 0 )
      {
        // this is past the end of our buffer, need to read some more
        int numBytes = (int)offset;
        byte[] wasteBuffer = new byte[ numBytes ];
        this.Read( wasteBuffer, 0, numBytes );
      }
      else
      {
        throw new ArgumentOutOfRangeException( "offset" );
      }
    }//SeekFromCurrentPosition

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
      get { return false; }
    } //CanWrite

    public override long Length
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.Length;
      }
    } //Length

    /// <summary>
    /// This is the inner stream's position, which runs ahead of the read position by the loaded but
    /// unread bytes.
    /// </summary>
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

    // Standard underlying stream methods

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

    /// <summary>
    /// Serves loaded but unread bytes first. Otherwise it reads from the inner stream into the last
    /// buffer, and the next pass of the do loop copies those bytes out.
    /// </summary>
    public override int Read( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      if( !this.CanRead )
        throw new NotSupportedException( "The inner stream does not support reading." );

      // Validate arguments.
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset must be greater than zero." );

      if( count < 0 )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "Count must be greater than zero." );

      if( count > ( buffer.Length - offset ) )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "Count must be less than the buffer's remaining length after the specified offset." );

      int numBytesRead = 0;
      LinkedListNode<byte[]> tempNode;

      do
      {
        // move forward in the already loaded data first
        while( count > 0 && m_bufferOffset < 0 )
        {
          if( m_currentBufferOffset >= m_currentBufferSize )
          {
            tempNode = m_currentBufferNode.Next;
            m_currentBufferOffset = 0;

            // Nothing is loaded past this node, so a size of 0 makes the copy below move no bytes.
            if( tempNode == null )
            {
              m_currentBufferSize = 0;
            }
            else
            {
              m_currentBufferNode = tempNode;

              if( m_currentBufferNode == m_buffers.Last )
              {
                m_currentBufferSize = m_lastBufferOffset;
              }
              else
              {
                m_currentBufferSize = m_bufferSize;
              }
            }
          }

          int numToCopy = Math.Min( count, m_currentBufferSize - m_currentBufferOffset );
          Buffer.BlockCopy( m_currentBufferNode.Value, m_currentBufferOffset, buffer, offset, numToCopy );

          count -= numToCopy;
          offset += numToCopy;
          numBytesRead += numToCopy;
          m_currentBufferOffset += numToCopy;
          m_bufferOffset += numToCopy;
        }

        // if we still need, read from stream
        tempNode = m_buffers.Last; // first / last are diff from current

        int numToLoad = count;

        // On the first Read there is no current node yet, so the reader starts at the last buffer.
        if( m_currentBufferNode == null )
        {
          m_currentBufferNode = tempNode;
        }

        while( numToLoad > 0 )
        {
          // after moving last used to the front, we're at the start
          if( m_lastBufferOffset >= m_bufferSize )
          {
            tempNode = m_buffers.First;
            m_buffers.RemoveFirst();

            // this buffer will still contain the previously read data - which we should be discarding unless told otherwise
            if( m_bytesUsed >= m_totalBufferSize )
            {
              m_bytesUsed -= m_bufferSize;

              if( m_discardedDataStream != null )
              {
                int numBytesToCopy = 0; // calculated below
                int bufferStartOffset = 0;

                // Skips the bytes counted by m_discardedDataStartingOffset, which can span
                // buffers. For example, with 8192-byte buffers and 10000 to skip, the first buffer
                // is skipped entirely and 1808 bytes of the next.
                if( m_discardedDataStartingOffset > 0 )
                {
                  if( m_discardedDataStartingOffset < tempNode.Value.Length )
                  {
                    bufferStartOffset = m_discardedDataStartingOffset;
                    m_discardedDataStartingOffset = 0;
                  }
                  else
                  {
                    m_discardedDataStartingOffset -= tempNode.Value.Length;
                    bufferStartOffset = tempNode.Value.Length; // skip this buffer
                  }
                }

                numBytesToCopy = tempNode.Value.Length - bufferStartOffset;

                if( numBytesToCopy > 0 )
                {
                  m_discardedDataStream.Write( tempNode.Value, bufferStartOffset, numBytesToCopy );
                  m_discardedCount += numBytesToCopy;
                }
              }
            }

            m_buffers.AddLast( tempNode );

            m_lastBufferOffset = 0;
          }

          int numToCopy = Math.Min( numToLoad, m_bufferSize - m_lastBufferOffset );

          // we read directly into our existing space
          int numBytesActuallyRead = m_innerStream.Read( tempNode.Value, m_lastBufferOffset, numToCopy );

          // A 0 from the inner stream is end of stream. Loading stops, and Read returns only what
          // was already copied.
          if( numBytesActuallyRead > 0 )
          {
            m_lastBufferOffset += numBytesActuallyRead;

            if( tempNode == m_currentBufferNode )
              m_currentBufferSize += numBytesActuallyRead;

            // Loaded bytes count as unread until copied out, so the offset goes further below 0.
            m_bufferOffset -= numBytesActuallyRead;

            // m_bytesUsed never exceeds the window size.
            m_bytesUsed = Math.Min( m_bytesUsed + numBytesActuallyRead, m_totalBufferSize );
            numToLoad -= numBytesActuallyRead;
          }
          else
          {
            numToLoad = 0; // nothing to read, exit the loop.
          }
        }
      }
      while( count > 0 && m_bufferOffset < 0 );

      // Handles advance by the bytes returned so they keep marking the same data.
      this.UpdateStreamPositions( numBytesRead );
      return numBytesRead;
    }

    public void UpdateStreamPositions( int numBytes )
    {
      if( m_relativePositions == null )
        return;

      for( LinkedListNode<long> node = m_relativePositions.First;
      node != null;
      node = node.Next )
      {
        node.Value += numBytes;
      }
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      throw new NotSupportedException( "A SlidingWindowStream object does not support writing." );
    } //Write

  } // SlidingWindowStream
}

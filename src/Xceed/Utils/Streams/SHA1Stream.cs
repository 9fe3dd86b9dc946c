/*
 * Pass-through stream that feeds every byte read from or written to it into a keyed HMAC-SHA1
 * computation. ComputeFinalHash then yields the authentication code of all that data. The inner
 * stream may be null, in which case writes only update the hash and reads are refused. Seeking,
 * Position and Length are unsupported. Disposing closes the inner stream and clears the HMAC, and
 * a null HMAC field doubles as the disposed flag, so every checked member throws afterwards.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  internal class SHA1Stream : Stream
  {
    /// <summary>
    /// May be null, which turns the stream into a hash-only sink.
    /// </summary>
    private Stream m_innerStream;
    private HMACSHA1 m_hmacSha1;
    private long m_count;

    // constructors
    public SHA1Stream( Stream inner, byte[] authenticationKey )
    {
      m_innerStream = inner;
      // The key feeds the HMAC, so the same data under a different key yields a different code.
      m_hmacSha1 = new HMACSHA1( authenticationKey );
    }

    public override bool CanRead
    {
      get
      {
        this.CheckIfDisposed();
        return ( ( m_innerStream != null ) && ( m_innerStream.CanRead ) );
      }
    }

    public override bool CanSeek
    {
      get
      {
        this.CheckIfDisposed();
        return false;
      }
    } //CanSeek

    public override bool CanWrite
    {
      get
      {
        this.CheckIfDisposed();
        // With no inner stream, writes are still accepted because they only go to the hash.
        return ( ( m_innerStream == null ) || ( m_innerStream.CanWrite ) );
      }
    } //CanWrite

    public Stream InnerStream
    {
      get { return m_innerStream; }
    }

    public override long Length
    {
      get
      {
        this.CheckIfDisposed();
        throw new NotSupportedException( this.GetType().Name + " does not support seeking." );
      }
    } //Length

    public override long Position
    {
      get
      {
        this.CheckIfDisposed();
        throw new NotSupportedException( this.GetType().Name + " does not support seeking." );
      }
      set
      {
        this.CheckIfDisposed();
        throw new NotSupportedException( this.GetType().Name + " does not support seeking." );
      }
    }//Position

    public byte[] ComputeFinalHash()
    {
      byte[] emptyBuffer = new byte[ 0 ];

      // An empty final block closes the computation without adding data. Hash then holds the
      // 20-byte HMAC-SHA1 result.
      m_hmacSha1.TransformFinalBlock( emptyBuffer, 0, 0 );
      return m_hmacSha1.Hash;
    }

    public override void Flush()
    {
      this.CheckIfDisposed();

      if( m_innerStream != null )
        m_innerStream.Flush();
    } //Flush

    public override long Seek( long offset, SeekOrigin origin )
    {
      this.CheckIfDisposed();

      throw new NotSupportedException( this.GetType().Name + " does not support seeking." );
    } //Seek

    public override void SetLength( long value )
    {
      this.CheckIfDisposed();

      throw new NotSupportedException( this.GetType().Name + " does not support seeking." );
    } //SetLength

    public override int Read( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      // CanRead is false when there is no inner stream, so this check also keeps the Read call
      // below from hitting a null reference.
      if( !this.CanRead )
        throw new NotSupportedException( this.GetType().Name + " does not support reading." );

      // Replicating all standard FileStream.Read argument validation.
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );

      if( count < 0 )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );

      // When offset is past the end, buffer.Length - offset is negative, so any count fails. This
      // form also avoids an int overflow of offset + count.
      if( count > ( buffer.Length - offset ) )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

      int bytesRead = m_innerStream.Read( buffer, offset, count );

      // Only the bytes actually returned are hashed, so a zero-length read at end of stream leaves
      // the hash unchanged. Passing the same buffer as output copies the input onto itself,
      // leaving the caller's data as read.
      if( bytesRead > 0 )
        m_hmacSha1.TransformBlock( buffer, offset, bytesRead, buffer, offset );

      return ( bytesRead );
    } //Read

    public override void Write( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      if( !this.CanWrite )
        throw new NotSupportedException( this.GetType().Name + " does not support writing." );

      // Replicating all standard FileStream.Write argument validation.
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );

      if( count < 0 )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );

      if( count > ( buffer.Length - offset ) )
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

      // Bytes are hashed before they are forwarded. If the inner write then throws, those bytes
      // remain in the hash.
      if( count > 0 )
        m_hmacSha1.TransformBlock( buffer, offset, count, buffer, offset );

      m_count += count;

      if( m_innerStream != null )
        m_innerStream.Write( buffer, offset, count );
    } //Write

    protected override void Dispose( bool disposing )
    {
      // Serves as the disposed test, so once m_hmacSha1 is null any later Dispose call does
      // nothing.
      if( m_hmacSha1 != null )
      {
        if( disposing )
        {
          // This class has no Transient option, so an explicit dispose always closes a non-null
          // inner stream.
          if( m_innerStream != null )
            m_innerStream.Close();

          m_hmacSha1.Clear();
        } //if ( disposing )

        m_innerStream = null;
        m_hmacSha1 = null;
      } //if( m_hmacSha1 != null )
    } //Dispose

    private void CheckIfDisposed()
    {
      if( m_hmacSha1 == null )
      {
        throw new ObjectDisposedException( this.GetType().Name,
          "Cannot access a stream once it has been closed." );
      } //if( m_hmacSha1 == null )	    
    } //CheckIfDisposed
  } //SHA1Stream
}

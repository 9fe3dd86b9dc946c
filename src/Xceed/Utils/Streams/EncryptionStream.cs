/*
 * Wraps a stream so that bytes written to it are encrypted and bytes read from it are decrypted,
 * using the key state of one zcrypt instance. The encrypt flag picks the direction. When
 * encrypting, a 12-byte header is built and goes to the inner stream ahead of the first data. When
 * decrypting, zcrypt reads and checks that header from the inner stream at once. Every byte
 * advances the keys, so data must pass through in one forward sequence. Dispose writes a pending
 * header, flushes, and closes the inner stream unless Transient is set.
 */
using System;
using System.IO;

using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  internal class EncryptionStream : Stream
  {
    #region Constructors (3) 
    /// <summary>
    /// A decrypting instance needs the same password and userSeed as the encrypting one, or zcrypt
    /// throws EncryptionException while checking the header.
    /// </summary>
    public EncryptionStream( Stream inner, string password, long userSeed, bool encrypt )
    {
      if( inner == null )
      {
        throw new ArgumentNullException( "inner" );
      }
      if( password == null )
      {
        throw new ArgumentNullException( "password" );
      }
      if( password.Length == 0 )
      {
        throw new ArgumentException( "The password is an empty string.", "password" );
      }

      m_innerStream = inner;

      if( encrypt )
      {
        // Only this branch fills m_header; when decrypting it stays the empty array from its
        // initializer, so the header steps in Write and Dispose do nothing.
        m_zcrypt = new zcrypt( password, userSeed, out m_header );
      }
      else
      {
        // This consumes the 12 header bytes from inner during construction, so the first Read
        // starts at the data.
        m_zcrypt = new zcrypt( inner, password, userSeed );
      }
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

    /// <summary>
    /// Length and Position are the inner stream's own values, so they count the header bytes as
    /// well as the data.
    /// </summary>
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

    #endregion Properties 

    #region Methods (5) 
    // Public Methods (4) 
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
      // Read data from the stream, then decrypt it, the buffer is writen through, and returned decrypted.

      this.CheckIfDisposed();

      if( !this.CanRead )
      {
        throw new NotSupportedException( "The stream does not support reading." );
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

      // Read from the stream.
      int numDecrypted = m_innerStream.Read( buffer, offset, count );

      // Only the bytes actually returned are decrypted, since the inner read may deliver fewer
      // than count.
      if( numDecrypted != 0 )
      {
        this.m_zcrypt.Decrypt( buffer, offset, numDecrypted );
      }

      return numDecrypted;
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      if( !this.CanWrite )
      {
        throw new NotSupportedException( "The stream does not support writing." );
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

      // Writing the header here keeps it ahead of the first data; Dispose repeats this check so
      // that output with no writes still gets a header.
      if( !m_headerWritten && m_header.Length > 0 )
      {
        this.m_innerStream.Write( m_header, 0, m_header.Length );
        m_headerWritten = true;
      }

      // Encrypting a copy leaves the caller's buffer unchanged, unlike Read, which decrypts in
      // place.
      byte[] encrypted = new byte[ count ];
      Buffer.BlockCopy( buffer, offset, encrypted, 0, count );
      this.m_zcrypt.Crypt( encrypted, 0, count );
      this.m_innerStream.Write( encrypted, 0, count );
    }

    #endregion Methods 

    #region Constructors (1) 
    private EncryptionStream() { }

    /// <summary>
    /// Dispose(false) only drops the inner reference, without writing the header, flushing or
    /// closing.
    /// </summary>
    ~EncryptionStream()
    {
      Dispose( false );
    }

    #endregion Constructors 

    #region Methods (2) 
    // Protected Methods (1) 
    protected override void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        if( disposing )
        {
          // Errors from the header write or Flush are swallowed so that disposal still finishes
          // and the inner stream is closed when not Transient.
          try
          {
            if( !m_headerWritten && m_header.Length > 0 )
            {
              this.m_innerStream.Write( m_header, 0, m_header.Length );
              m_headerWritten = true;
            }
            this.Flush();
          }
          catch
          {
          }

          if( !m_transient )
          {
            m_innerStream.Close();
          }
        }

        m_innerStream = null;

        // Once set, each member overridden here throws ObjectDisposedException through
        // CheckIfDisposed, and a second Dispose does nothing.
        m_disposed = true;
      }
    }

    private void CheckIfDisposed()
    {
      if( m_disposed )
      {
        throw new ObjectDisposedException( "ZCryptStream",
         "Cannot access a stream once it has been closed." );
      }
    }
    #endregion Methods 


    #region Variable Declarations

    private bool m_disposed;
    private Stream m_innerStream;
    private zcrypt m_zcrypt;
    private bool m_transient;
    /// <summary>
    /// Keeps the header from being written twice across Write and Dispose.
    /// </summary>
    private bool m_headerWritten;
    private byte[] m_header = new byte[ 0 ];

    #endregion Variable Declarations
  }
}

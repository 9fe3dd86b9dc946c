/*
 * Wraps a stream so that data written to it comes out in gzip format, and gzip data read from it
 * comes back decompressed. The overrides split the format into parts. ReadHeader or WriteHeader
 * parses or emits the gzip header and returns a CRC32 checksum stream over a Deflate stream. Read
 * and Write add to a running uncompressed byte count. ReadFooter or WriteFooter then checks or
 * emits the trailing CRC32 and size. The header object is shared state and is locked once read or
 * written, and the static Compress and Decompress helpers run whole byte arrays through an
 * instance over a MemoryStream.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Streams;

namespace Xceed.Compression.Formats
{
  [System.Runtime.InteropServices.ComVisible( false )]
  public class GZipCompressedStream : FormattedCompressedStream
  {
    // Header
    private const byte IsTextFileBit = 1;
    /// <summary>
    /// Together with IsTextFileBit above, these are the FLG byte masks: 1 text, 2 header CRC, 4
    /// extra field, 8 file name, 16 comment; any other bits are ignored when reading and left zero
    /// when writing.
    /// </summary>
    private const byte HasHeaderChecksumBit = 2;
    private const byte HasExtraHeaderBit = 4;
    private const byte HasFilenameBit = 8;
    private const byte HasCommentBit = 16;
    /// <summary>
    /// Filled in by ReadHeader or supplied by the caller for writing; both header paths lock it,
    /// after which its setters throw.
    /// </summary>
    private GZipHeader m_gzipHeader = new GZipHeader( );
    /// <summary>
    /// Used when a constructor takes no level; ReadHeader and WriteHeader pass it to the Deflate
    /// stream offset by 128.
    /// </summary>
    private CompressionLevel m_level = CompressionLevel.Highest;

    // Footer
    private long m_uncompressedSize = 0;

    /// <summary>
    /// Keeps the default header and the Highest level; Decompress uses this form to read.
    /// </summary>
    public GZipCompressedStream( Stream inner )
      : base( inner )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      Licenser.VerifyLicense();
    }

    /// <summary>
    /// Rejects with ArgumentException any level that is not a named CompressionLevel member, such
    /// as an int cast to the enum with no matching member.
    /// </summary>
    public GZipCompressedStream( Stream inner, CompressionLevel level )
      : base( inner )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      // Accept custom CompressionLevels.
      if( !Enum.IsDefined( typeof( CompressionLevel ), level ) )
        throw new ArgumentException( "An attempt was made to use an unknown compression level.", "level" );

      Licenser.VerifyLicense();

      m_level = level;
    }

    /// <summary>
    /// Writing form: the caller's header object is kept itself, not copied, so the later Lock also
    /// freezes it for the caller's own reference.
    /// </summary>
    public GZipCompressedStream( Stream inner, GZipHeader header, CompressionLevel level )
      : base( inner )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      // Required here because the supplied header is only meaningful for writing.
      if( !inner.CanWrite )
        throw new ArgumentException( "The inner stream must be writable when using this constructor.", "inner" );

      if( header == null )
        throw new ArgumentNullException( "header" );

      // Accept custom CompressionLevels.
      if( !Enum.IsDefined( typeof( CompressionLevel ), level ) )
        throw new ArgumentException( "An attempt was made to use an unknown compression level.", "level" );

      Licenser.VerifyLicense();

      m_gzipHeader = header;
      m_level = level;

      // We don't need to lock the header since we're not creating a copy of our own.
      // Just verify if anything needs to be done based on the provided header.
      CheckWriteHeader( );
    }

    /// <summary>
    /// When readHeader is true the inner stream must be readable, and the base CheckReadHeader runs
    /// before the constructor returns.
    /// </summary>
    public GZipCompressedStream( Stream inner, CompressionLevel level, bool readHeader )
      : base( inner )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      // Accept custom CompressionLevels.
      if( !Enum.IsDefined( typeof( CompressionLevel ), level ) )
        throw new ArgumentException( "An attempt was made to use an unknown compression level.", "level" );

      if( readHeader && !inner.CanRead )
        throw new ArgumentException( "An attempt was made to read the header while the inner stream was not readable.", "inner" );

      Licenser.VerifyLicense();

      m_level = level;

      if( readHeader )
      {
        CheckReadHeader( );
      }
    }

    /// <summary>
    /// Returns the live header object, not a copy; once it is locked, setting any property throws
    /// InvalidOperationException.
    /// </summary>
    public GZipHeader Header
    {
      get
      {
        return m_gzipHeader;
      }
    }

    /// <summary>
    /// Compresses the whole array at the Highest level.
    /// </summary>
    public static byte[] Compress( byte[] buffer )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      return GZipCompressedStream.Compress( buffer, 0, buffer.Length, CompressionLevel.Highest );
    }

    public static byte[] Compress( byte[] buffer, CompressionLevel level )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      return GZipCompressedStream.Compress( buffer, 0, buffer.Length, level );
    }

    /// <summary>
    /// Validates the range, then writes it through a new instance over a MemoryStream. Example: a
    /// 10-byte buffer with offset 4 allows a count up to 6; a count of 7 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static byte[] Compress( byte[] buffer, int offset, int count, CompressionLevel level )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 )
        ExceptionThrower.ThrowArgumentOutOfRangeException( "offset", offset, "The offset parameter cannot be less than zero." );

      if( count < 0 )
        ExceptionThrower.ThrowArgumentOutOfRangeException( "count", count, "The count parameter cannot be less than zero." );

      if( count > buffer.Length - offset )
        ExceptionThrower.ThrowArgumentOutOfRangeException( "count", count, "The count parameter exceeds the buffer's remaining length after offset." );

      MemoryStream outputStream = new MemoryStream( );

      using( GZipCompressedStream compressedStream = new GZipCompressedStream( outputStream, level ) )
      {
        compressedStream.Write( buffer, offset, count );
        // Set after the data is written and before the using block disposes the stream.
        compressedStream.Transient = true;
      }

      // Called after the compressed stream is disposed; MemoryStream.ToArray still returns the
      // contents once the stream is closed.
      return outputStream.ToArray( );
    }

    public static byte[] Decompress( byte[] buffer )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );
      return GZipCompressedStream.Decompress( buffer, 0, buffer.Length );
    }

    /// <summary>
    /// Reads through a gzip instance over a MemoryStream view of the range and copies the output in
    /// 32768-byte blocks until Read returns 0.
    /// </summary>
    public static byte[] Decompress( byte[] buffer, int offset, int count )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 )
        ExceptionThrower.ThrowArgumentOutOfRangeException( "offset", offset, "The offset parameter cannot be less than zero." );

      if( count < 0 )
        ExceptionThrower.ThrowArgumentOutOfRangeException( "count", count, "The count parameter cannot be less than zero." );

      if( count > buffer.Length - offset )
        ExceptionThrower.ThrowArgumentOutOfRangeException( "count", count, "The count parameter exceeds the buffer's remaining length after offset." );

      // Starts empty and is replaced by the collected output once the read loop finishes.
      byte[] outBuffer = new byte[ 0 ];

      using( MemoryStream inputBuffer = new MemoryStream( buffer, offset, count ) )
      {
        using( MemoryStream outputBuffer = new MemoryStream( ) )
        {
          using( GZipCompressedStream gzipStream = new GZipCompressedStream( inputBuffer ) )
          {
            byte[] outputBlock = new byte[ 32768 ];
            int bytesRead = 0;
            while( ( bytesRead = gzipStream.Read( outputBlock, 0, outputBlock.Length ) ) > 0 )
            {
              outputBuffer.Write( outputBlock, 0, bytesRead );
            }
          }
          outBuffer = outputBuffer.ToArray( );
        }
      }

      return outBuffer;
    }

    /// <summary>
    /// Counts the decompressed bytes actually returned, so ReadFooter can compare the total with
    /// the stored size.
    /// </summary>
    public override int Read( byte[] buffer, int offset, int count )
    {
      int n = base.Read( buffer, offset, count );
      m_uncompressedSize += n;
      return n;
    }

    /// <summary>
    /// Adds count only after base.Write returns, so an exception from base.Write leaves the total
    /// that WriteFooter stores unchanged.
    /// </summary>
    public override void Write( byte[] buffer, int offset, int count )
    {
      base.Write( buffer, offset, count );
      m_uncompressedSize += count;
    }

    /// <summary>
    /// Parses the fixed 10-byte header, then the optional parts in stream order: extra field, name,
    /// comment, header checksum. It then locks the header and returns a CRC32 stream over a Deflate
    /// stream for the body.
    /// </summary>
    protected override Stream ReadHeader( Stream stream )
    {
      byte[] staticHeader = null;

      bool hasExtraHeader = false;
      bool hasFilename = false;
      bool hasComment = false;

      int calculatedChecksum = 0;

      // The reader sits on a TransientStream wrapper rather than on stream, so closing it in the
      // finally block goes through that wrapper; stream itself is handed to the Deflate stream
      // afterwards.
      BinaryReader reader = new BinaryReader( new TransientStream( stream ) );

      try
      {
        // Read a block of 10 Bytes that contains all the parts of the header
        // that have a fixed length.
        staticHeader = reader.ReadBytes( 10 );

        // BinaryReader.ReadBytes returns an empty array at end of stream, so empty input counts as
        // having no header; a short read such as 4 bytes falls to the next check and throws
        // IOException.
        if( staticHeader == null || staticHeader.Length == 0 )
          // There is no header.
          return new TransientStream( stream );

        if( staticHeader.Length != 10 )
          throw new IOException( "There is not enough data in the stream." );

        // The footer must be read even if it's a null footer.
        // Set the reserved footer to 8 bytes since it is the minimum length that
        // can be stored by this stream.
        SetReservedFooter( 8 );

        // ID1 must be 31.
        if( ( staticHeader[ 0 ] != 31 ) || ( staticHeader[ 1 ] != 139 ) )
          throw new IOException( "The compressed data contains an invalid header signature." );

        // CM must be 8 (Deflate).
        if( staticHeader[ 2 ] != 8 )
          throw new NotSupportedException( "An attempt was made to use an unsupported compression method. Only Deflate is supported by the GZipCompressedStream." );

        // Verify what is stored in FLG. If any bits are set, perform the required operation.
        m_gzipHeader.IsTextFile = ( ( staticHeader[ 3 ] & IsTextFileBit ) != 0 );
        m_gzipHeader.HasHeaderChecksum = ( ( staticHeader[ 3 ] & HasHeaderChecksumBit ) != 0 );
        // Only the text and checksum flags are stored on the header; the other three only steer
        // the parsing below.
        hasExtraHeader = ( ( staticHeader[ 3 ] & HasExtraHeaderBit ) != 0 );
        hasFilename = ( ( staticHeader[ 3 ] & HasFilenameBit ) != 0 );
        hasComment = ( ( staticHeader[ 3 ] & HasCommentBit ) != 0 );
        // Reserved bits are ignored.

        // MTIME is always present. There is no condition to read it.

        // The file modification date can be zero when the GZip.exe application
        // outputs a file to a non-seekable stream (stdout).
        uint windowsTime = BitConverter.ToUInt32( staticHeader, 4 );

        // Convert to NTFS format.
        long longerWindowsTime = ( (long)windowsTime * 10000000 ) + 116444736000000000;

        // MTIME is seconds since the Unix epoch. Multiplying by 10000000 gives 100-nanosecond
        // ticks, and the added constant is the tick offset from the FILETIME epoch to the Unix
        // epoch. Example: MTIME 1 gives the offset plus 10000000, one second past the Unix epoch.
        m_gzipHeader.LastWriteDateTime = DateTime.FromFileTime( longerWindowsTime ).ToLocalTime( );

        // The header CRC is accumulated part by part in stream order, starting with all 10 fixed
        // bytes.
        if( m_gzipHeader.HasHeaderChecksum )
          calculatedChecksum = ChecksumStream.CalculateCrc32( staticHeader, 0, staticHeader.Length, calculatedChecksum );

        // XFLAGs is ignored.

        // Read the optional (completly variable) header values
        // Extra header (FEXTRA).
        m_gzipHeader.ExtraHeader = null;
        // XLEN is read as a little-endian 16-bit length; with XLEN 0 the ExtraHeader stays as set
        // above, which its setter turns from null into an empty array.
        if( hasExtraHeader )
        {
          ushort xlen = reader.ReadUInt16(); 
          if( xlen > 0 )
          {
            m_gzipHeader.ExtraHeader = reader.ReadBytes( xlen );
          }

          // Both XLEN bytes and the field itself go into the CRC, in the order they appear in the
          // stream.
          if( m_gzipHeader.HasHeaderChecksum )
          {
            byte[] lenBytes = BitConverter.GetBytes( xlen );
            calculatedChecksum = ChecksumStream.CalculateCrc32( lenBytes, 0, lenBytes.Length, calculatedChecksum );
            if( xlen > 0 )
            {
              calculatedChecksum = ChecksumStream.CalculateCrc32( m_gzipHeader.ExtraHeader, 0, xlen, calculatedChecksum );
            }
          }
        }

        // Filename (FNAME).
        m_gzipHeader.FileName = string.Empty;
        // Collects bytes up to the zero terminator; BinaryReader.ReadByte throws
        // EndOfStreamException if the stream ends first.
        if( hasFilename )
        {
          using( MemoryStream nonTerminatedBuffer = new MemoryStream( ) )
          {
            byte b = 0;
            while( ( b = reader.ReadByte( ) ) != 0 )
            {
              nonTerminatedBuffer.WriteByte( b );
            }

            byte[] nonTerminated = nonTerminatedBuffer.ToArray( );
            // The extra last byte stays zero, so the CRC covers the name plus its terminator; a
            // one-byte name puts two bytes into the CRC.
            byte[] terminated = new byte[ nonTerminated.Length + 1 ];
            nonTerminated.CopyTo( terminated, 0 );

            if( m_gzipHeader.HasHeaderChecksum )
              calculatedChecksum = ChecksumStream.CalculateCrc32( terminated, 0, terminated.Length, calculatedChecksum );

            // Decoded with the platform default encoding, as WriteHeader encodes it, and without
            // the terminator.
            System.Text.Encoding encoding = System.Text.Encoding.Default;
            m_gzipHeader.FileName = encoding.GetString( nonTerminated, 0, nonTerminated.Length );
          }
        }

        // Comment (FCOMMENT).
        m_gzipHeader.Comment = string.Empty;
        // Same terminator and CRC handling as the file name.
        if( hasComment )
        {
          using( MemoryStream nonTerminatedBuffer = new MemoryStream( ) )
          {
            byte b = 0;
            while( ( b = reader.ReadByte( ) ) != 0 )
            {
              nonTerminatedBuffer.WriteByte( b );
            }

            byte[] nonTerminated = nonTerminatedBuffer.ToArray( );
            byte[] terminated = new byte[ nonTerminated.Length + 1 ];
            nonTerminated.CopyTo( terminated, 0 );

            if( m_gzipHeader.HasHeaderChecksum )
              calculatedChecksum = ChecksumStream.CalculateCrc32( terminated, 0, terminated.Length, calculatedChecksum );

            System.Text.Encoding encoding = System.Text.Encoding.Default;
            m_gzipHeader.Comment = encoding.GetString( nonTerminated, 0, nonTerminated.Length );
          }
        }

        // Header checksum (FHCRC).
        if( m_gzipHeader.HasHeaderChecksum )
        {
          // Either the lowest 16 bits of the CRC or the "Intel-X86" checksum
          // is accepted when reading.
          ushort storedChecksum = (ushort)( calculatedChecksum & 0xffff );
          // Either the low 16 bits of the CRC or its high and low halves XORed are accepted.
          // Example: CRC 0x12345678 accepts 0x5678 or 0x444C, and any other value throws
          // IOException.
          ushort headerChecksum = reader.ReadUInt16( );
          if( headerChecksum != storedChecksum )
          {
            // Try Intel X86.
            ushort intelX86Checksum = (ushort)( ( calculatedChecksum >> 16 ) ^ ( calculatedChecksum & 0xffff ) );
            if( headerChecksum != intelX86Checksum )
              throw new IOException( "The compressed data contains an invalid header checksum." );
          }
        }
      }
      finally
      {
        // Runs on both the success path and the exception path.
        reader.Close( );
      }

      // Locked only after the whole header has been parsed; if parsing throws, the header is left
      // unlocked and partly filled.
      m_gzipHeader.Lock( );

      // The body is decoded by a Deflate stream on the original stream. The CRC32 stream wrapped
      // around it supplies the Checksum that ReadFooter compares with the stored value.
      CompressedStream deflateStream =
        new CompressedStream(
        stream,
        CompressionMethod.Deflated,
        (CompressionLevel)( (int)m_level + 128 ) );
      deflateStream.Transient = true;

      return new ChecksumStream( deflateStream, ChecksumType.CRC32 );
    }

    /// <summary>
    /// Emits the header from m_gzipHeader in the order ReadHeader parses it and accumulates the
    /// same header CRC when HasHeaderChecksum is set.
    /// </summary>
    protected override Stream WriteHeader( Stream stream )
    {
      byte[] staticHeader = new byte[ 10 ];

      bool hasExtraHeader = false;
      bool hasFilename = false;
      bool hasComment = false;

      int calculatedChecksum = 0;

      TransientStream transientStream = new TransientStream( stream );
      BinaryWriter writer = new BinaryWriter(
        transientStream
        );

      try
      {
        staticHeader[ 0 ] = 31;
        staticHeader[ 1 ] = 139;
        staticHeader[ 2 ] = 8;

        // Optional-part flags are set only for non-empty parts, so an empty file name or comment
        // is left out rather than written as a lone terminator.
        staticHeader[ 3 ] = 0;
        // Set the correct flags.
        if( m_gzipHeader.IsTextFile )
          staticHeader[ 3 ] |= IsTextFileBit;
        if( m_gzipHeader.HasHeaderChecksum )
          staticHeader[ 3 ] |= HasHeaderChecksumBit;
        if( m_gzipHeader.ExtraHeader.Length > 0 )
        {
          hasExtraHeader = true;
          staticHeader[ 3 ] |= HasExtraHeaderBit;
        }
        if( m_gzipHeader.FileName.Length > 0 )
        {
          hasFilename = true;
          staticHeader[ 3 ] |= HasFilenameBit;
        }
        if( m_gzipHeader.Comment.Length > 0 )
        {
          hasComment = true;
          staticHeader[ 3 ] |= HasCommentBit;
        }
        // The other bit flags are reserved.

        // Store the modification date.
        DateTime d = m_gzipHeader.LastWriteDateTime;
        DateTime l = d.ToUniversalTime( );
        // Convert the time to Windows format.
        long longerWindowsTime = l.ToFileTime( );
        // Converts to whole seconds since the Unix epoch and truncates to 32 bits. Example: the
        // epoch offset plus 25000000 ticks gives 25000000 / 10000000 = 2, so the half second is
        // dropped.
        uint windowsTime = (uint)( ( longerWindowsTime - 116444736000000000 ) / 10000000 );

        // MTIME fills bytes 4 to 7; byte 8 stays zero.
        byte[] timeBytes = BitConverter.GetBytes( windowsTime );
        timeBytes.CopyTo( staticHeader, 4 );

        // Give the OS a value of 255 to indicate that we don't know what the system is.
        staticHeader[ 9 ] = 255;

        writer.Write( staticHeader );

        // Seeded with 0, as in ReadHeader, so both sides compute the same CRC.
        if( m_gzipHeader.HasHeaderChecksum )
          calculatedChecksum = ChecksumStream.CalculateCrc32( staticHeader, 0, staticHeader.Length, 0 );

        // Write the optional (completly variable) header values
        // Extra header (FEXTRA).
        if( hasExtraHeader )
        {
          // The length bytes enter the CRC before the data, matching the read order.
          ushort xlen = (ushort)m_gzipHeader.ExtraHeader.Length;
          if( m_gzipHeader.HasHeaderChecksum )
          {
            byte[] lenBytes = BitConverter.GetBytes( xlen );
            calculatedChecksum = ChecksumStream.CalculateCrc32( lenBytes, 0, lenBytes.Length, calculatedChecksum );
            calculatedChecksum = ChecksumStream.CalculateCrc32( m_gzipHeader.ExtraHeader, 0, xlen, calculatedChecksum );
          }
          writer.Write( xlen );
          writer.Write( m_gzipHeader.ExtraHeader );
        }

        // Filename (FNAME).
        if( hasFilename )
        {
          System.Text.Encoding encoding = System.Text.Encoding.Default;
          byte[] fileName = encoding.GetBytes( m_gzipHeader.FileName );

          // The extra byte is left zero and is written as the terminator.
          byte[] nullTerminated = new byte[ fileName.Length + 1 ];
          fileName.CopyTo( nullTerminated, 0 );

          if( m_gzipHeader.HasHeaderChecksum )
            calculatedChecksum = ChecksumStream.CalculateCrc32( nullTerminated, 0, nullTerminated.Length, calculatedChecksum );

          writer.Write( nullTerminated );
        }

        // Comment (FCOMMENT).
        if( hasComment )
        {
          System.Text.Encoding encoding = System.Text.Encoding.Default;
          byte[] comment = encoding.GetBytes( m_gzipHeader.Comment );

          byte[] nullTerminated = new byte[ comment.Length + 1 ];
          comment.CopyTo( nullTerminated, 0 );

          if( m_gzipHeader.HasHeaderChecksum )
            calculatedChecksum = ChecksumStream.CalculateCrc32( nullTerminated, 0, nullTerminated.Length, calculatedChecksum );

          writer.Write( nullTerminated );
        }

        // Header Checksum (FHCRC).
        if( m_gzipHeader.HasHeaderChecksum )
        {
          // We store the lowest 16 bits of the checksum (CRC-16).
          ushort storedChecksum = (ushort)( calculatedChecksum & 0xffff );
          writer.Write( storedChecksum );
        }
      }
      finally
      {
        // Closing the writer in finally goes through the TransientStream wrapper; stream is reused
        // for the Deflate stream right after.
        writer.Close( );
      }

      // We make sure that the header remains the same irrespective of the operations
      // our users will do with the object's properties
      m_gzipHeader.Lock( );

      // Same pipeline as the read side: written data passes through the CRC32 stream into the
      // Deflate stream, and WriteFooter reads that checksum.
      CompressedStream deflateStream = new CompressedStream(
          stream,
          CompressionMethod.Deflated,
          (CompressionLevel)( (int)m_level + 128 ) );
      deflateStream.Transient = true;

      return new ChecksumStream( deflateStream, ChecksumType.CRC32 );
    }

    /// <summary>
    /// Checks the 8 reserved footer bytes only when FooterSize is above zero: first the CRC32, then
    /// the uncompressed size modulo 2^32.
    /// </summary>
    protected override void ReadFooter( Stream stream )
    {
      if( this.FooterSize > 0 )
      {
        byte[] headerFooter = new byte[ 8 ];

        GetFooter( headerFooter, 0 );

        uint storedChecksum = BitConverter.ToUInt32( headerFooter, 0 );
        ChecksumStream checkStream = this.InnerStream as ChecksumStream;
        if( checkStream.Checksum != (int)storedChecksum )
          throw new IOException( "The calculated checksum differs from the stored checksum." );

        uint storedSize = BitConverter.ToUInt32( headerFooter, 4 );
        // Only the low 32 bits are compared. Example: 5368709120 bytes read reduce to 1073741824,
        // which must equal the stored size.
        if( (uint)( m_uncompressedSize & 0xffffffff ) != storedSize )
          throw new IOException( "The calculated uncompressed size differs from the stored uncompressed size." );
      }
    }

    /// <summary>
    /// Writes the 8-byte trailer: the CRC32 from the checksum stream, then the low 32 bits of the
    /// total bytes written.
    /// </summary>
    protected override void WriteFooter( Stream stream )
    {
      ChecksumStream checkStream = this.InnerStream as ChecksumStream;
      // Checksum
      stream.Write( BitConverter.GetBytes( (uint)checkStream.Checksum ), 0, 4 );
      // Stream size
      stream.Write( BitConverter.GetBytes( (uint)( m_uncompressedSize & 0xffffffff ) ), 0, 4 );
    }
  }
}

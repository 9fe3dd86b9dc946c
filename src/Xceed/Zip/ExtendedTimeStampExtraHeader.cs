using System;
using System.IO;
using Xceed.Utils.Dates;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Types;

namespace Xceed.Zip
{
  /// <summary>
  /// The extended timestamp field: one flags byte, then a 4-byte Unix time for each flagged value,
  /// in the order modification, access, creation.
  /// </summary>
  internal class ExtendedTimeStampExtraHeader : ExtraHeader
  {
    public const short ExtendedTimeStampSignature = 0x5455;

    public ExtendedTimeStampExtraHeader()
      : base( ExtendedTimeStampExtraHeader.ExtendedTimeStampSignature )
    {
    }

    public override ExtraHeader CreateInstance( ItemHeader header )
    {
      return this;
    }

    public override bool Read( ItemHeader header, byte[] data, int offset, int size, bool fromCentralHeader )
    {
      if( header == null )
      {
        throw new ArgumentNullException( "header" );
      }

      if( data == null )
      {
        throw new ArgumentNullException( "data" );
      }

      if( ( offset < 0 ) || ( offset > data.Length ) )
      {
        ArgumentOutOfRangeExceptions.ThrowArgumentOutOfRangeException( "offset", offset, "The offset is out of range." );
      }

      if( ( size < 0 ) || ( ( offset + size ) > data.Length ) )
      {
        ArgumentOutOfRangeExceptions.ThrowArgumentOutOfRangeException( "size", size, "The size is out of range." );
      }

      // At least the flags byte must be present.
      if( size < 1 )
      {
        throw new InvalidZipStructureException( "The Extended TimeStamp extra header's reported size is too small." );
      }

      // Get the flags for which fields are available.
      bool hasModTime = ( ( data[offset] & 0x1 ) == 0x1 );
      bool hasAccessTime = ( ( data[offset] & 0x2 ) == 0x2 );
      bool hasCreateTime = ( ( data[offset] & 0x4 ) == 0x4 );

      // Next field...
      offset++;
      size--;

      // The modification time should always be present but,
      // according to the spec, we check the flag anyway.
      // Since we already have the LastModifiedDateTime in the attributes,
      // we just skip it.
      if( hasModTime )
      {
        if( size < 4 )
        {
          throw new InvalidZipStructureException( "The Extended TimeStamp extra header's reported size is too small." );
        }
        offset += 4;
        size -= 4;
      }

      // Only parse the other dates of the Local Header, since the Central Header does not always contain them.
      if( hasAccessTime && ( fromCentralHeader == false ) )
      {
        if( size < 4 )
        {
          throw new InvalidZipStructureException( "The Extended TimeStamp extra header's reported size is too small." );
        }

        // Fills the value only when the header has none yet (DateTime.MinValue), so a time already
        // set on the header wins.
        if( header.LastAccessedDateTime == DateTime.MinValue )
        {
          header.LastAccessedDateTime = Dates.FromUnixDateTime( BitConverter.ToUInt32( data, offset ) );
        }

        offset += 4;
        size -= 4;
      }

      // Only parse the other dates of the Local Header, since the Central Header does not always contain them.
      if( hasCreateTime && ( fromCentralHeader == false ) )
      {
        if( size < 4 )
        {
          throw new InvalidZipStructureException( "The Extended TimeStamp extra header's reported size is too small." );
        }

        if( header.CreationDateTime == DateTime.MinValue )
        {
          header.CreationDateTime = Dates.FromUnixDateTime( BitConverter.ToUInt32( data, offset ) );
        }

        offset += 4;
        size -= 4;
      }

      // Any bytes after the flagged times are ignored.
      return true;
    }

    public override short Write( ItemHeader header, BinaryWriter writer, bool forCentralHeader )
    {
      if( header == null )
      {
        throw new ArgumentNullException( "header" );
      }

      if( writer == null )
      {
        throw new ArgumentNullException( "writer" );
      }

      writer.Write( this.Signature );

      byte flags;

      // This is the extra header for the Central Directory.
      if( forCentralHeader )
      {
        // The central copy always holds only the modification time. Its flags still show which
        // times the local header carries, and Read ignores those extra flags for the central
        // header.
        writer.Write( (short)5 ); // 1 byte for flags, and 4 for the ModifiedDateTime.

        flags = 0x1; // Modification time flag.

        // If LastAccess datetime is present, we should flag it.
        if( header.LastAccessedDateTime != DateTime.MinValue )
        {
          flags |= 0x02;
        }

        // If creation datetime is present, we should flag it.
        if( header.CreationDateTime != DateTime.MinValue )
        {
          flags |= 0x4;
        }

        writer.Write( flags );

        // Store the datetime as UTC, pursuant to Pkware spec.
        writer.Write( Dates.ToUnixDateTime( header.LastModifiedDateTime ) );

        return 9; //( 2 ( Signature ) + 2( Data Size - 5 ) + 4  + 1 ( Flags ) )   
      }

      // This is the Local Header.
      flags = 0x1; // Modification time.
      // Example: with both access and creation times, flags are 0x7, dataSize is 13 and the method
      // returns 17.
      short dataSize = 5; // 1 byte for flags, and 4 for the ModifiedDateTime.

      if( header.LastAccessedDateTime != DateTime.MinValue )
      {
        flags |= 0x2;
        dataSize += 4;
      }
      if( header.CreationDateTime != DateTime.MinValue )
      {
        flags |= 0x4;
        dataSize += 4;
      }

      // The data size must equal the bytes written after it: the flags byte plus 4 bytes for each
      // flagged time.
      writer.Write( dataSize );
      writer.Write( flags );

      // Store the LastModifiedDateTimeTime as UTC time, pursuant to Unix/Pkware specification.
      writer.Write( Dates.ToUnixDateTime( header.LastModifiedDateTime ) );

      // If LastAccessed datetime is present, we should flag and write it.
      if( ( flags & 0x2 ) == 0x2 )
      {
        writer.Write( Dates.ToUnixDateTime( header.LastAccessedDateTime ) );
      }

      // If creation datetime is present, we should flag and write it.
      if( ( flags & 0x4 ) == 0x4 )
      {
        writer.Write( Dates.ToUnixDateTime( header.CreationDateTime ) );
      }

      return (short)( dataSize + 4 ); //( 2 ( Signature ) + 2( Data Size ) + DataSize )
    }
  }
}

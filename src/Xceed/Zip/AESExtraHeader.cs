/*
 * Reads and writes the WinZip AES extra field of a zip item header. Read parses seven data bytes
 * (vendor version, vendor ID, strength code, compression method) into the ItemHeader and marks it
 * as WinZipAes-encrypted. Write emits the same field from the header, but only for AES-encrypted
 * items. The instance holds no per-item state, so CreateInstance hands back the same object for
 * every header.
 */
using System;
using System.IO;
using Xceed.FileSystem;
using Xceed.Utils.Exceptions;

namespace Xceed.Zip
{
  internal class AesExtraHeader : ExtraHeader
  {
    /// <summary>
    /// 0x9901 does not fit in a short, so the constructor uses an unchecked cast that keeps the
    /// same 16 bits.
    /// </summary>
    public const ushort AesSignature = 0x9901;
    public const short VendorVersion = 0x0002; // AE-2.
    public const short VendorID = 0x4541; // "AE"

    public AesExtraHeader()
      : base( unchecked( (short)AesExtraHeader.AesSignature ) )
    {
    }

    public override bool Volatile
    {
      get
      {
        return true;
      }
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

      // Seven data bytes are required: 2 for the version, 2 for the vendor ID, 1 for the strength
      // and 2 for the compression method.
      if( size < 7 )
      {
        throw new InvalidZipStructureException( "The FileTimes extra header's reported size is too small." );
      }

      short vendorVersion = BitConverter.ToInt16( data, offset );
      short vendorID = BitConverter.ToInt16( data, offset + 2 );
      byte encryptionStrength = data[offset + 4];
      short compressionMethod = BitConverter.ToInt16( data, offset + 5 );

      // Both version 1 and version 2 are accepted on read, although Write always emits
      // VendorVersion.
      if( ( vendorVersion != 0x0001 ) && ( vendorVersion != 0x0002 ) )
      {
        throw new FileSystemNotSupportedException( "Unknown AES extra header version.", null );
      }

      if( vendorID != 0x4541 )
      {
        throw new FileSystemNotSupportedException( "Unknown AES extra header vendor ID.", null );
      }

      if( ( encryptionStrength < 1 ) || ( encryptionStrength > 3 ) )
      {
        throw new InvalidZipStructureException( "The AES extra header contains an invalid strength value." );
      }

      // Convert the encryption strength from the extra header into an integer (128, 192 or 256).
      int actualStrength = checked( ( encryptionStrength * 64 ) + 64 );

      // Strength codes map 1 to 128, 2 to 192 and 3 to 256 bits. A negative stored method fails
      // the checked ushort conversion with OverflowException.
      header.CompressionMethod = (ZipCompressionMethod)checked( (ushort)compressionMethod );
      header.EncryptionMethod = EncryptionMethod.WinZipAes;
      header.EncryptionStrength = actualStrength;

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

      // Returns 0 without writing anything for items that are not AES-encrypted.
      if( !header.Encrypted || ( header.EncryptionMethod != EncryptionMethod.WinZipAes ) )
      {
        return 0;
      }

      writer.Write( this.Signature );
      writer.Write( (short)7 ); // Data size.
      writer.Write( (short)AesExtraHeader.VendorVersion );
      writer.Write( (short)AesExtraHeader.VendorID );

      // Convert the actual encryption strength to the values expected in the extra header.
      int encryptionStrength = ( header.EncryptionStrength - 64 ) / 64;

      // This is the inverse of the read mapping: 256 gives (256 - 64) / 64 = 3 and 128 gives 1.
      // Results outside 1..3 throw.
      if( ( encryptionStrength < 1 ) || ( encryptionStrength > 3 ) )
      {
        throw new FileSystemInternalException( "Unexpected encryption strength while writing AES extra header." );
      }

      // Save the encryption strength using the value expected in the extra header.
      writer.Write( (byte)encryptionStrength );

      // Written last, matching the data offset 5 that Read uses.
      writer.Write( checked( (short)(ushort)header.CompressionMethod ) );

      return (short)11; // 4 (signature+size) + 7 (data size).
    }
  }
}

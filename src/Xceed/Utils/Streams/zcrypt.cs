/*
 * Implements a byte-at-a-time stream cipher whose state is three 32-bit keys. The keys are first
 * seeded from fixed values and the password's ASCII bytes, then updated with each plaintext byte.
 * One constructor builds a 12-byte header of ten random bytes plus the two low bytes of the user
 * seed, and encrypts it. The other reads an encrypted header from a stream, decrypts it and checks
 * its last byte against the seed. Because the header passes through the keys first, the key state
 * for the data that follows depends on the header's random bytes.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  internal class zcrypt
  {
    private const ushort HeaderLength = 12;

    private zcryptStructure m_zcrypt;

    private struct zcryptStructure
    {
      public uint[] Keys;
      public byte[] Header;
      public string Password;
      public long UserSeed;
    }

    private static byte[] m_zcryptFast = {
      0xC9, 0xF7, 0x18, 0x8F, 0x8A, 0x1E, 0x5D, 0x2A, 0xF6, 0x0C, 0x69, 0x19,
      0x3E, 0x0B, 0x2F, 0xDB, 0xDA, 0x8F, 0x2A, 0xF8, 0x8D, 0x1D, 0x6A, 0x29,
      0xE1, 0x0B, 0x60, 0x20, 0x47, 0x4E, 0x2A, 0xE7, 0xE6, 0xFA, 0x5F, 0xE6,
      0xBC, 0x1B, 0x5C, 0x2C, 0xE0, 0x0C, 0x69, 0x23, 0x3E, 0x35, 0x2B, 0x9F,
      0xED, 0xCC, 0x2D, 0xFB, 0xFF, 0x1E, 0x5D, 0x5E, 0xEB, 0x37, 0x5C, 0x5E,
      0x76, 0x0B, 0x19, 0xD8, 0xD9, 0x8F, 0x15, 0xF4, 0x8F, 0x6F, 0x65, 0x1D,
      0xE0, 0x08, 0x6E, 0x2E, 0x7D, 0x0B, 0x19, 0xA1, 0x9D, 0xD4, 0x2B, 0x8F,
      0x84, 0x1A, 0x1B, 0x7B, 0xEE, 0x3F, 0x70, 0x2C, 0x45, 0x37, 0x26, 0xEB,
      0x9D, 0xB7, 0x1A, 0xB4, 0xFF, 0x5D, 0x2B, 0x6E, 0xAC, 0x4F, 0x24, 0x5E,
      0x76, 0x0B, 0x19, 0xD8, 0xD9, 0x8F, 0x0A, 0xFE, 0xB9, 0x1B, 0x72, 0x1D,
      0xED, 0x08, 0x1B, 0x05, 0x40, 0x0B, 0x60
    };

    public zcrypt( Stream stream, string password, long userSeed )
    {
      m_zcrypt.Password = password;
      m_zcrypt.UserSeed = userSeed;
      m_zcrypt.Header = new byte[ HeaderLength ];

      this.ReadHeader( stream );
    }

    public zcrypt( string password, long userSeed, out byte[] header )
    {
      m_zcrypt.Password = password;
      m_zcrypt.UserSeed = userSeed;
      m_zcrypt.Header = new byte[ HeaderLength ];

      this.WriteHeader();
      header = m_zcrypt.Header;
    }


    /// <summary>
    /// The keys are updated with the plaintext byte before it is overwritten, matching Decrypt,
    /// which updates with the byte it has just recovered, so both sides keep identical keys.
    /// </summary>
    public void Crypt( byte[] buffer, int offset, int count )
    {
      for( int i = offset; i < ( count + offset ); i = checked( i + 1 ) )
      {
        byte cryptByte = this.DecryptByte();
        this.UpdateKeys( buffer[ i ] );
        buffer[ i ] = checked( ( byte )( cryptByte ^ buffer[ i ] ) );
      }
    }

    public void Decrypt( byte[] buffer, int offset, int count )
    {
      for( int i = offset; i < ( count + offset ); i = checked( i + 1 ) )
      {
        buffer[ i ] = checked( ( byte )( buffer[ i ] ^ this.DecryptByte() ) );
        this.UpdateKeys( buffer[ i ] );
      }
    }

    #region Private Methods (8) 
    /// <summary>
    /// If the stream ends early, the loop stops when Read returns 0, and the missing header bytes
    /// stay zero before decryption.
    /// </summary>
    private void ReadHeader( Stream stream )
    {
      int offset = 0;
      int length = HeaderLength;

      // Need a do loop, can't rely on stream.Read returning
      // how much data would be enough to fill up the array.
      int count;
      do
      {
        count = stream.Read( m_zcrypt.Header, offset, length );
        offset = checked( offset + count );
        length = checked( length - count );
      } while( ( count > 0 ) && ( length > 0 ) );

      this.InitializeKeys();
      this.Decrypt( m_zcrypt.Header, 0, HeaderLength );

      // Only byte 11, bits 8 to 15 of the seed, is compared; byte 10 and the random bytes are not
      // checked.
      if( m_zcrypt.Header[ HeaderLength - 1 ] != ( ( m_zcrypt.UserSeed >> 8 ) & 0xFF ) )
      {
        throw new EncryptionException( "Invalid decryption Password" );
      }
    }


    private void WriteHeader()
    {
      this.RandomizeHeader();
      this.InitializeKeys();
      this.Crypt( m_zcrypt.Header, 0, HeaderLength );
    }

    /// <summary>
    /// The keystream byte is taken from the low 16 bits of Keys[2] with bit 1 set, multiplied by
    /// the same value with bit 0 flipped, keeping the high byte of the 16-bit product; for example,
    /// 0x7890 gives temp 0x7892, 0x7892 * 0x7893 ends in 0xABD6, and the result is 0xAB.
    /// </summary>
    private byte DecryptByte()
    {
      ushort temp = ( ushort )( m_zcrypt.Keys[ 2 ] | 2 );
      return ( byte )( ( ushort )( ( temp * ( temp ^ 1 ) ) & 0xFFFF ) >> 8 );
    }

    private void RandomizeHeader()
    {
      byte[] randomBytes = new byte[ 10 ];

      using( RandomNumberGenerator generator = RandomNumberGenerator.Create() )
      {
        generator.GetBytes( randomBytes );
      }

      for( int i = 0; i < 10; i = checked( i + 1 ) )
      {
        m_zcrypt.Header[ i ] = randomBytes[ i ];
      }
      m_zcrypt.Header[ 10 ] = checked( ( byte )( m_zcrypt.UserSeed & 0xFF ) );
      m_zcrypt.Header[ 11 ] = checked( ( byte )( ( m_zcrypt.UserSeed >> 8 ) & 0xFF ) );
    }

    private void InitializeKeys()
    {
      Encoding encoding = Encoding.ASCII;

      // Encoding.ASCII turns every character outside ASCII into '?', so all such characters feed
      // the keys identically.
      byte[] bytePassword = encoding.GetBytes( m_zcrypt.Password );

      // Initializing the keys...
      m_zcrypt.Keys = new uint[ 3 ];
      m_zcrypt.Keys[ 0 ] = 0x12345678;
      m_zcrypt.Keys[ 1 ] = 0x23456789;
      m_zcrypt.Keys[ 2 ] = 0x34567890;

      if( zcrypt.m_zcryptFast[ ( m_zcrypt.Keys[ 1 ] % 16 ) ] == 0 )
      {
        throw new EncryptionException( "Cannot initialize random encryption header" );
      }

      for( int i = 0; i < bytePassword.Length; i = checked( i + 1 ) )
      {
        UpdateKeys( bytePassword[ i ] );
      }
    }

    private void UpdateKeys( byte b )
    {
      m_zcrypt.Keys[ 0 ] = Crc32.UniqueCrc32( m_zcrypt.Keys[ 0 ], b );
      m_zcrypt.Keys[ 1 ] += m_zcrypt.Keys[ 0 ] & 0xFF;
      // unchecked makes the multiply wrap modulo 2^32 instead of throwing in a checked build
      // context.
      m_zcrypt.Keys[ 1 ] = unchecked( ( m_zcrypt.Keys[ 1 ] * 134775813 ) + 1 );
      m_zcrypt.Keys[ 2 ] = Crc32.UniqueCrc32( m_zcrypt.Keys[ 2 ], m_zcrypt.Keys[ 1 ] >> 24 );
    }
    #endregion Private Methods 

  }
}

/*
 * Abstract base for zip extra fields identified by a 16-bit signature. Subclasses parse a field
 * into an ItemHeader with Read and emit it with Write, which returns the number of bytes written.
 */
using System.IO;
using Xceed.Utils.Exceptions;

namespace Xceed.Zip
{
  internal abstract class ExtraHeader
  {
    private short m_signature;
    public abstract ExtraHeader CreateInstance( ItemHeader header );
    public abstract bool Read( ItemHeader header, byte[] data, int offset, int size, bool fromCentralHeader );
    public abstract short Write( ItemHeader header, BinaryWriter writer, bool forCentralHeader );

    private ExtraHeader()
    {
    }

    protected ExtraHeader( short signature )
    {
      m_signature = signature;
    }

    public short Signature
    {
      get
      {
        return m_signature;
      }
    }

    public virtual bool Volatile
    {
      get
      {
        return false;
      }
    }
  }
}

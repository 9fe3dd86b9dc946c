/*
 * Holds the gzip header fields that one stream reads or writes: text flag, header-checksum flag,
 * modification time, extra field, file name and comment. The setters turn null into an empty
 * value. Once Lock has been called, they throw InvalidOperationException; the gzip stream calls
 * Lock after reading or writing the header.
 */
using System;

namespace Xceed.Compression.Formats
{
  [System.Runtime.InteropServices.ComVisible( false )]
  public class GZipHeader
  {
    private bool m_isTextFile = false;
    private bool m_hasHeaderChecksum = false;
    /// <summary>
    /// Defaults to the local time at construction.
    /// </summary>
    private DateTime m_lastWriteDateTime = DateTime.Now;
    private byte[] m_extraHeader = new byte[ 0 ];
    private string m_fileName = string.Empty;
    private string m_comment = string.Empty;

    private bool m_lock = false;

    public GZipHeader( )
    {
    }

    /// <summary>
    /// A null extraHeader, fileName or comment keeps the empty default, so the properties never
    /// return null.
    /// </summary>
    public GZipHeader(
      bool isTextFile,
      bool hasHeaderChecksum,
      DateTime lastWriteDateTime,
      byte[] extraHeader,
      string fileName,
      string comment )
    {
      m_isTextFile = isTextFile;
      m_hasHeaderChecksum = hasHeaderChecksum;
      m_lastWriteDateTime = lastWriteDateTime;
      if( extraHeader != null )
        m_extraHeader = extraHeader;
      if( fileName != null )
        m_fileName = fileName;
      if( comment != null )
        m_comment = comment;
    }

    /// <summary>
    /// Copies the values, but the ExtraHeader array is shared with the template rather than cloned;
    /// the copy starts unlocked.
    /// </summary>
    public GZipHeader( GZipHeader template )
      : this(
      template.IsTextFile,
      template.HasHeaderChecksum,
      template.LastWriteDateTime,
      template.ExtraHeader,
      template.FileName,
      template.Comment )
    {
    }

    public bool IsTextFile
    {
      get
      {
        return m_isTextFile;
      }
      set
      {
        CheckIfLocked( );
        m_isTextFile = value;
      }
    }

    public bool HasHeaderChecksum
    {
      get
      {
        return m_hasHeaderChecksum;
      }
      set
      {
        CheckIfLocked( );
        m_hasHeaderChecksum = value;
      }
    }

    public DateTime LastWriteDateTime
    {
      get
      {
        return m_lastWriteDateTime;
      }
      set
      {
        CheckIfLocked( );
        m_lastWriteDateTime = value;
      }
    }

    public byte[] ExtraHeader
    {
      get
      {
        return m_extraHeader;
      }
      set
      {
        CheckIfLocked( );
        if( value == null )
          m_extraHeader = new byte[ 0 ];
        else
          m_extraHeader = value;
      }
    }

    public string FileName
    {
      get
      {
        return m_fileName;
      }
      set
      {
        CheckIfLocked( );
        if( value == null )
          m_fileName = string.Empty;
        else
          m_fileName = value;
      }
    }

    public string Comment
    {
      get
      {
        return m_comment;
      }
      set
      {
        CheckIfLocked( );
        if( value == null )
          m_comment = string.Empty;
        else
          m_comment = value;
      }
    }

    /// <summary>
    /// One-way: nothing here clears the flag again.
    /// </summary>
    internal void Lock( )
    {
      m_lock = true;
    }

    private void CheckIfLocked( )
    {
      if( m_lock )
        throw new InvalidOperationException( "An attempt was made to modify the header. Once data is written to the GZipCompressedStream, the header cannot be modified." );
    }
  }
}

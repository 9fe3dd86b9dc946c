/*
 * Event arguments that add a byte-buffer slice (array, offset, count) to the user data. The slice
 * is filled only while a notification runs, through the internal setters.
 */
using System;

namespace Xceed.Utils.Streams
{
  internal class DataNotifyStreamArgs : NotifyStreamArgs
  {
    private byte[] m_buffer;
    private int m_offset;
    private int m_count;

    public DataNotifyStreamArgs( object userData )
      : base( userData )
    {
    }

    public byte[] Buffer
    {
      get { return m_buffer; }
    }
    public int Offset
    {
      get { return m_offset; }
    }
    public int Count
    {
      get { return m_count; }
    }

    /// <summary>
    /// Stores the caller's array reference, not a copy, so handlers see the caller's bytes in
    /// place.
    /// </summary>
    internal void SetBuffer( byte[] buffer, int offset, int count )
    {
      m_buffer = buffer;
      m_offset = offset;
      m_count = count;
    }
    internal void ResetBuffer()
    {
      m_buffer = null;
      m_offset = 0;
      m_count = 0;
    }
  }
}

/*
 * Carries a request for another segment of a split zip file to event handlers and carries their
 * answer back. Reason and DiskNumber are fixed at construction. ZipFile, SplitSize and Action may
 * be replaced by the handler, and each setter applies the same validation as the constructor. As a
 * result, a reply cannot hold a null file, a negative size or an undefined action.
 */
using System;
using System.Runtime.InteropServices;
using Xceed.FileSystem;
using Xceed.Utils.Exceptions;

namespace Xceed.Zip
{
  [ComVisible( false )]
  public class DiskRequiredEventArgs : FileSystemEventArgs
  {
    private DiskRequiredReason m_reason;
    private AbstractFile m_zipFile;
    private int m_number;
    private long m_splitSize;
    private DiskRequiredAction m_action;

    /// <summary>
    /// Disk numbers start at 1, so 0 is rejected; a split size of 0 passes validation.
    /// </summary>
    internal DiskRequiredEventArgs( DiskRequiredReason reason, AbstractFile zipFile, int diskNumber, long splitSize, DiskRequiredAction defaultAction )
    {
      if( !Enum.IsDefined( typeof( DiskRequiredReason ), reason ) )
      {
        throw new ArgumentException( "Unknown reason.", "reason" );
      }

      if( zipFile == null )
      {
        throw new ArgumentNullException( "zipFile" );
      }

      if( diskNumber < 1 )
      {
        ArgumentOutOfRangeExceptions.ThrowArgumentOutOfRangeException( "diskNumber", diskNumber, "The disk number cannot be less than 1." );
      }

      if( splitSize < 0 )
      {
        ArgumentOutOfRangeExceptions.ThrowArgumentOutOfRangeException( "splitSize", splitSize, "The split size cannot be less than zero." );
      }

      if( !Enum.IsDefined( typeof( DiskRequiredAction ), defaultAction ) )
      {
        throw new ArgumentException( "Unknown default action.", "defaultAction" );
      }

      m_reason = reason;
      m_zipFile = zipFile;
      m_number = diskNumber;
      m_splitSize = splitSize;
      m_action = defaultAction;
    }

    public DiskRequiredReason Reason
    {
      get
      {
        return m_reason;
      }
    }

    public AbstractFile ZipFile
    {
      get
      {
        return m_zipFile;
      }
      // A handler supplies the next segment here. Null is rejected, so the getter always returns a
      // file.
      set
      {
        if( value == null )
        {
          throw new ArgumentNullException( "value", "The next zip file segment cannot be null." );
        }

        m_zipFile = value;
      }
    }

    public int DiskNumber
    {
      get
      {
        return m_number;
      }
    }

    public long SplitSize
    {
      get
      {
        return m_splitSize;
      }
      set
      {
        if( value < 0 )
        {
          ArgumentOutOfRangeExceptions.ThrowArgumentOutOfRangeException( "value", value, "The split size cannot be less than zero." );
        }

        m_splitSize = value;
      }
    }

    public DiskRequiredAction Action
    {
      get
      {
        return m_action;
      }
      set
      {
        // Enum.IsDefined rejects cast integers that name no member of DiskRequiredAction.
        if( !Enum.IsDefined( typeof( DiskRequiredAction ), value ) )
        {
          throw new ArgumentException( "Unknown action.", "value" );
        }

        m_action = value;
      }
    }
  }
}

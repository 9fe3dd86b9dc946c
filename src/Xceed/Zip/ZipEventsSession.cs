/*
 * Raises zip progress and disk-request events for one operation, but only for events the ZipEvents
 * object reports as wanted. Three ProgressionInfo counters track the current file's bytes, all
 * files' bytes and all items. They are created once and shared by the reused event-args objects,
 * so the Initialize methods must reset them before each phase or file. Each raise copies the
 * session's user data into the args and reads it back afterwards, so a handler's changes carry
 * into later events. Handler exceptions are wrapped in TargetInvocationException.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using Xceed.FileSystem;

namespace Xceed.Zip
{
  [ComVisible( false )]
  public class ZipEventsSession : FileSystemEventsSession
  {
    /// <summary>
    /// Args objects are created once and reused for every raise, so their counters and CurrentItem
    /// persist between events.
    /// </summary>
    protected ItemProgressionEventArgs m_readingZipItemProgressionArgs;
    protected ByteProgressionEventArgs m_buildingZipByteProgressionArgs;
    protected ItemProgressionEventArgs m_buildingZipItemProgressionArgs;
    protected ByteProgressionEventArgs m_copyingZipByteProgressionArgs;
    protected ByteProgressionEventArgs m_gatheringZipContentByteProgressionArgs;

    protected ZipEvents m_zipEvents;

    /// <summary>
    /// Shared by the building, copying and gathering byte args, so every byte-progression method
    /// adds to the same counts.
    /// </summary>
    protected ProgressionInfo m_zipCurrentFileBytes;
    protected ProgressionInfo m_zipAllFilesBytes;
    protected ProgressionInfo m_zipAllItems;

    protected internal ZipEventsSession( ZipEvents events, object sender, object userData )
      : base( events, sender, userData )
    {
      m_zipEvents = events;

      m_zipCurrentFileBytes = new ProgressionInfo();
      m_zipAllFilesBytes = new ProgressionInfo();
      m_zipAllItems = new ProgressionInfo();

      m_readingZipItemProgressionArgs = new ItemProgressionEventArgs( m_zipAllItems );
      m_buildingZipByteProgressionArgs = new ByteProgressionEventArgs( m_zipCurrentFileBytes, m_zipAllFilesBytes );
      m_buildingZipItemProgressionArgs = new ItemProgressionEventArgs( m_zipAllItems );
      m_copyingZipByteProgressionArgs = new ByteProgressionEventArgs( m_zipCurrentFileBytes, m_zipAllFilesBytes );
      m_gatheringZipContentByteProgressionArgs = new ByteProgressionEventArgs( m_zipCurrentFileBytes, m_zipAllFilesBytes );
    }

    public ZipEvents Events
    {
      get
      {
        return m_zipEvents;
      }
    }

    /// <summary>
    /// Each Initialize method sets a counter to 0 processed with a new total. Progress is computed
    /// from these values, so each must run before its phase, and InitializeCurrentTotalBytes must
    /// run once per file.
    /// </summary>
    public void InitializeTotalItems( long totalItems )
    {
      m_zipAllItems.Processed = 0;
      m_zipAllItems.Total = totalItems;
    }

    public void InitializeTotalBytes( long totalBytes )
    {
      m_zipAllFilesBytes.Processed = 0;
      m_zipAllFilesBytes.Total = totalBytes;
    }

    public void InitializeCurrentTotalBytes( long totalBytes )
    {
      m_zipCurrentFileBytes.Processed = 0;
      m_zipCurrentFileBytes.Total = totalBytes;
    }

    public void OnReadingZipItemProgression( FileSystemItem currentItem )
    {
      // When no handler wants the event, nothing happens, not even counting, so Processed only
      // advances while someone listens.
      if( m_zipEvents.WantsReadingZipItemProgression )
      {
        m_readingZipItemProgressionArgs.CurrentItem = currentItem;
        m_readingZipItemProgressionArgs.UserData = m_userData;
        try
        {
          m_zipEvents.OnReadingZipItemProgression( m_sender, m_readingZipItemProgressionArgs );
        }
        catch( Exception ex )
        {
          throw new TargetInvocationException( ex );
        }
        m_userData = m_readingZipItemProgressionArgs.UserData;

        // Incremented after the handler returns, so the handler sees the number of items finished
        // before the current one. With 3 items the events show 0, 1 and 2, and the completion
        // event shows 3.
        m_zipAllItems.Processed++;
      }
    }

    public void OnBuildingZipItemProgression( FileSystemItem currentItem )
    {
      if( m_zipEvents.WantsBuildingZipItemProgression )
      {
        m_buildingZipItemProgressionArgs.CurrentItem = currentItem;
        m_buildingZipItemProgressionArgs.UserData = m_userData;
        try
        {
          m_zipEvents.OnBuildingZipItemProgression( m_sender, m_buildingZipItemProgressionArgs );
        }
        catch( Exception ex )
        {
          throw new TargetInvocationException( ex );
        }
        m_userData = m_buildingZipItemProgressionArgs.UserData;

        m_zipAllItems.Processed++;
      }
    }

    public void OnBuildingZipByteProgression( long increment )
    {
      if( m_zipEvents.WantsBuildingZipByteProgression )
      {
        m_buildingZipByteProgressionArgs.UserData = m_userData;

        // A zero increment at the start of a file raises an initial event, so handlers see 0 bytes
        // before any data arrives.
        if( ( increment == 0 ) && ( m_zipCurrentFileBytes.Processed == 0 ) )
        {
          try
          {
            m_zipEvents.OnBuildingZipByteProgression( m_sender, m_buildingZipByteProgressionArgs );
          }
          catch( Exception ex )
          {
            throw new TargetInvocationException( ex );
          }
        }

        // Events fire when the processed count crosses a 64 KiB boundary or when the file reaches
        // 100 percent. Example: 60000 plus 10000 moves the block index from 0 to 1 and fires; a
        // further 5000, reaching 75000, stays in block 1 and does not fire.
        int oldIncrementCounter = (int)( m_zipCurrentFileBytes.Processed / 65536 );

        m_zipCurrentFileBytes.Processed = checked( m_zipCurrentFileBytes.Processed + increment );
        m_zipAllFilesBytes.Processed = checked( m_zipAllFilesBytes.Processed + increment );

        if( ( m_zipCurrentFileBytes.Processed / 65536 ) > oldIncrementCounter ||
          ( m_zipCurrentFileBytes.Percent == 100 ) )
        {
          try
          {
            m_zipEvents.OnBuildingZipByteProgression( m_sender, m_buildingZipByteProgressionArgs );
          }
          catch( Exception ex )
          {
            throw new TargetInvocationException( ex );
          }
        }

        // Read back whether or not an event fired; if none fired, the value is unchanged.
        m_userData = m_buildingZipByteProgressionArgs.UserData;
      }
    }

    /// <summary>
    /// Hidden from editors and marked obsolete. It updates the same current-file and all-files
    /// counters as the building and gathering methods and follows the same 64 KiB rule.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    [Obsolete( "This should no longer be called as the zip file is now created directly in its final destination. You can override OnGatheringZipContentByteProgression to retrieve progress information during the step preceding the creation of the zip file." )]
    public void OnCopyingZipByteProgression( long increment )
    {
      if( m_zipEvents.WantsCopyingZipByteProgression )
      {
        if( ( increment == 0 ) && ( m_zipCurrentFileBytes.Processed == 0 ) )
        {
          m_zipEvents.OnCopyingZipByteProgression( m_sender, m_copyingZipByteProgressionArgs );
        }

        int oldIncrementCounter = (int)( m_zipCurrentFileBytes.Processed / 65536 );

        m_zipCurrentFileBytes.Processed = checked( m_zipCurrentFileBytes.Processed + increment );
        m_zipAllFilesBytes.Processed = checked( m_zipAllFilesBytes.Processed + increment );
        m_copyingZipByteProgressionArgs.UserData = m_userData;

        if( ( m_zipCurrentFileBytes.Processed / 65536 ) > oldIncrementCounter ||
          ( m_zipCurrentFileBytes.Percent == 100 ) )
        {
          m_zipEvents.OnCopyingZipByteProgression( m_sender, m_copyingZipByteProgressionArgs );
        }

        m_userData = m_copyingZipByteProgressionArgs.UserData;
      }
    }

    /// <summary>
    /// Same reporting scheme as OnBuildingZipByteProgression, raised for the step that gathers
    /// content before the zip file is created.
    /// </summary>
    public void OnGatheringZipContentByteProgression( long increment )
    {
      if( m_zipEvents.WantsGatheringZipContentByteProgression )
      {
        m_gatheringZipContentByteProgressionArgs.UserData = m_userData;

        if( ( increment == 0 ) && ( m_zipCurrentFileBytes.Processed == 0 ) )
        {
          try
          {
            m_zipEvents.OnGatheringZipContentByteProgression( m_sender, m_gatheringZipContentByteProgressionArgs );
          }
          catch( Exception ex )
          {
            throw new TargetInvocationException( ex );
          }
        }

        int oldIncrementCounter = (int)( m_zipCurrentFileBytes.Processed / 65536 );

        m_zipCurrentFileBytes.Processed = checked( m_zipCurrentFileBytes.Processed + increment );
        m_zipAllFilesBytes.Processed = checked( m_zipAllFilesBytes.Processed + increment );

        if( ( m_zipCurrentFileBytes.Processed / 65536 ) > oldIncrementCounter ||
          ( m_zipCurrentFileBytes.Percent == 100 ) )
        {
          try
          {
            m_zipEvents.OnGatheringZipContentByteProgression( m_sender, m_gatheringZipContentByteProgressionArgs );
          }
          catch( Exception ex )
          {
            throw new TargetInvocationException( ex );
          }
        }

        m_userData = m_gatheringZipContentByteProgressionArgs.UserData;
      }
    }



    /// <summary>
    /// Raises one last item event after the final item so handlers see the full count, but only if
    /// at least one item was reported. It then clears CurrentItem and TargetItem so the reused args
    /// hold no stale references.
    /// </summary>
    public void OnBuildingZipItemCompletion()
    {
      if( ( m_zipEvents.WantsBuildingZipItemProgression ) && ( m_buildingZipItemProgressionArgs.AllItems.Processed > 0 ) )
      {
        m_buildingZipItemProgressionArgs.UserData = m_userData;
        try
        {
          m_zipEvents.OnBuildingZipItemProgression( m_sender, m_buildingZipItemProgressionArgs );
        }
        catch( Exception ex )
        {
          throw new TargetInvocationException( ex );
        }

        m_buildingZipItemProgressionArgs.CurrentItem = null;
        m_buildingZipItemProgressionArgs.TargetItem = null;
        m_userData = m_buildingZipItemProgressionArgs.UserData;
      }
    }

    public void OnReadingZipItemCompletion()
    {
      if( ( m_zipEvents.WantsReadingZipItemProgression ) && ( m_readingZipItemProgressionArgs.AllItems.Processed > 0 ) )
      {
        m_readingZipItemProgressionArgs.UserData = m_userData;
        try
        {
          m_zipEvents.OnReadingZipItemProgression( m_sender, m_readingZipItemProgressionArgs );
        }
        catch( Exception ex )
        {
          throw new TargetInvocationException( ex );
        }

        m_readingZipItemProgressionArgs.CurrentItem = null;
        m_readingZipItemProgressionArgs.TargetItem = null;
        m_userData = m_readingZipItemProgressionArgs.UserData;
      }
    }

    /// <summary>
    /// Always throws FileSystemInternalException; there is no completion event for copying.
    /// </summary>
    public void OnCopyingZipByteCompletion()
    {
      throw new FileSystemInternalException( "The CopyingZipByteCompletion event is now obsolete and should not be raised." );
    }

    /// <summary>
    /// Feeds the unreported remainder as one last increment, bringing Processed up to Total so the
    /// Percent == 100 test can raise a final event. Example: Total 100000 with 90000 processed
    /// sends 10000. Nothing is sent when Processed already meets or exceeds Total.
    /// </summary>
    public void OnGatheringZipContentByteCompletion()
    {
      if( ( m_zipCurrentFileBytes.Total - m_zipCurrentFileBytes.Processed ) > 0 )
        OnGatheringZipContentByteProgression( checked( m_zipCurrentFileBytes.Total - m_zipCurrentFileBytes.Processed ) );
    }

    /// <summary>
    /// Same completion rule, applied to the building phase.
    /// </summary>
    public void OnBuildingZipByteCompletion()
    {
      if( ( m_zipCurrentFileBytes.Total - m_zipCurrentFileBytes.Processed ) > 0 )
        OnBuildingZipByteProgression( checked( m_zipCurrentFileBytes.Total - m_zipCurrentFileBytes.Processed ) );
    }

    public void OnDiskRequired( DiskRequiredEventArgs e )
    {
      // The session fills in the item context and user data before the handler runs. The handler's
      // choices for ZipFile, SplitSize and Action remain in e afterwards.
      if( m_zipEvents.WantsDiskRequired )
      {
        e.CurrentItem = m_currentItem;
        e.TargetItem = m_targetItem;
        e.UserData = m_userData;
        try
        {
          m_zipEvents.OnDiskRequired( m_sender, e );
        }
        catch( Exception ex )
        {
          throw new TargetInvocationException( ex );
        }
        m_userData = e.UserData;
      }
    }
  }
}

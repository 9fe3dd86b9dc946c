using System;
using System.IO;

using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  internal partial class WindowStream : Stream
  {
    #region Constructors (2) 

    private WindowStream() { }

    ~WindowStream()
    {
      Dispose( false );
    }

    #endregion Constructors 


    #region Variable Declarations

    private bool m_disposed;
    private Stream m_innerStream;
    private long m_beginOffset;
    private long m_length;

    #endregion Variable Declarations
  }
}

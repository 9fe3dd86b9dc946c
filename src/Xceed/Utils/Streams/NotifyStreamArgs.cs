/*
 * Event arguments that carry one caller-supplied object, which stays settable so handlers can
 * replace it.
 */
using System;

namespace Xceed.Utils.Streams
{
  internal class NotifyStreamArgs : EventArgs
  {
    private object m_userData;

    // constructors
    public NotifyStreamArgs( object userData )
    {
      m_userData = userData;
    }

    public object UserData
    {
      get { return m_userData; }
      set { m_userData = value; }
    }
  }
}

/*
 * Event data carrying a WAMP session id, set in the constructor and read-only afterwards.
 */
using System;

namespace update.Lib.Web.Wamp
{
  public class GoodbyeEventArgs : EventArgs
  {
    public GoodbyeEventArgs( WampId sessionId )
    {
      SessionId = sessionId;
    }

    public WampId SessionId
    {
      get; private set;
    }
  }
}

/*
 * Event data with three freely settable message properties (hello, welcome and abort), none of
 * them set at construction.
 */
using System;
using update.Lib.Web.Wamp.Messages;

namespace update.Lib.Web.Wamp
{
  public class HelloEventArgs : EventArgs
  {
    public HelloMessage Hello
    {
      get; set;
    }

    public WelcomeMessage Welcome
    {
      get; set;
    }

    public AbortMessage Abort
    {
      get; set;
    }
  }
}

/*
 * Carries a web login's outcome: rejection flag, any exception, and its session.
 */
using System;
using update.Crm.Contracts;

namespace update.Web.Events
{
  public class WebLoginEventArgs : EventArgs
  {
    public bool IsLoginRejected { get; set; }
    public Exception Exception { get; set; }
    public ICrmBaseSession Session { get; set; }
  }
}

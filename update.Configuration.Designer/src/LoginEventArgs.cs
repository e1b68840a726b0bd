/*
 * Carries a user name and password as credentials, plus a settable Succeed result flag.
 */
using System;

using update.Lib.Contracts;

namespace update.Configuration.Designer
{
  public class LoginEventArgs : EventArgs, ICredentials
  {
    public string UserName { get; set; }
    public string Password { get; set; }
    public bool Succeed { get; set; }
  }
}

namespace update.Crm.Contracts
{
  using System;

  /// <summary>
  /// Options used by the logout process.
  /// </summary>
  [Flags]
  public enum LogoutOptions
  {
    /// <summary>No options.</summary>
    None = 0,
    /// <summary>Automatic logout, i.e. triggered internally rather than manually be the user.
    /// This is supposed to be the default for standard logout calls and functions as an additional
    /// option e.g. for sensitive logout procedures.</summary>
    Auto = 1,
    /// <summary>Indicates if the logout process should login out special users too.</summary>
    LogoutSpecialUsers = 4,
    /// <summary>Indicates that the logout process has to skip all existing login filters.</summary>
    SkipLogoutFilters = 8,
    Default = None,
    SpecialUser = LogoutSpecialUsers,
    Silent = 0x2,
    KeepUsers = 0x10,
    Destroy = 0x20,
    RemoveAccessTicket = 0x40,
    RedirectToLogin = 0x80,
    DeleteExternalLogtoken = 0x100,
  }
}

namespace update.Crm.Contracts
{
  using System;
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// Options used by the login process.
  /// </summary>
  [Flags]
  public enum LoginOptions
  {
    /// <summary>No options.</summary>
    None = 0,
    /// <summary>Indicates if the login process should login special users too.</summary>
    LoginSpecialUsers = 1,
    /// <summary>Indicates if the login process has to skip all existing login filters.</summary>
    SkipLoginFilters = 2,
    /// <summary>Acquires an exclusive lock for the logged in user.</summary>
    /// <remarks>This only guarantees an exclusive lock between different CRM applications and application instances.
    /// Regular tools, MS SQL Management Studio or even db_owner database access will not adhere to this lock.</remarks>
    AcquireExclusiveLock = 4,
    /// <summary>Do not acquire exclusive locks for the logged in user.</summary>
    DoNotAcquireExclusiveLock = 8,
    Default = None,
    SpecialUser = LoginSpecialUsers,
    ExclusiveAccess = AcquireExclusiveLock,
    NonExclusiveAccess = DoNotAcquireExclusiveLock,
    DetermineLanguageFromDatabase = 0x10,
    RemainOpen = 0x20,
    Silent = 0x40,
    CreateSpecialSession = LoginSpecialUsers,
  }
}

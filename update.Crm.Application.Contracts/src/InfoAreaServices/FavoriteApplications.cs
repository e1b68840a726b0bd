/*
 * Bit flags for application kinds. All (31) combines all five flags, and InfoAreaFavorites equals
 * Web.
 */
namespace update.Crm.Contracts.InfoAreaServices
{
  using System;

  [Flags]
  public enum FavoriteApplications
  {
    Win = 1,

    Web = 2,
    InfoAreaFavorites = Web,

    Pda = 4,

    Mobile = 8,

    Groupware = 16,

    All = 31,
  }
}

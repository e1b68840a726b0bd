/*
 * Maps between integer vertical ids and VerticalType values in both directions. It also parses a
 * string given as "Base", as a number or as an enum name.
 */
using System;
using update.Lib.Contracts;

namespace update.Configuration.Contracts 
{
  public static class VerticalIds
  {
    public const int None = -1;
    public const int BB = 1;
    public const int FS = 2;
    public const int BC = 3;
    /// <summary>
    /// Base has no VerticalType, so ToVerticalType maps 0 to VerticalType.None, as it does any
    /// unknown id.
    /// </summary>
    public const int Base = 0;

    public static int ToVerticalId(this VerticalType vertical)
    {
      switch(vertical)
      {
        case VerticalType.BillPay:
          return BB;
        case VerticalType.BillConso:
          return BC;
        case VerticalType.Fraud:
          return FS;
        case VerticalType.None:
        default:
          return None;
      }
    }

    public static VerticalType ToVerticalType(this int verticalId)
    {
      switch( verticalId )
      {
        case BB:
          return VerticalType.BillPay;
        case BC:
          return VerticalType.BillConso;
        case FS:
          return VerticalType.Fraud;
        case None:
        default:
          return VerticalType.None;
      }
    }

    public static int ToVerticalId(string vertical)
    {
      if( String.Compare(vertical, "Base", StringComparison.OrdinalIgnoreCase) == 0 )
        return Base;

      int id;
      // Any integer is returned unchecked, so "7" yields 7 even though no constant matches it.
      if( int.TryParse(vertical, out id) )
        return id;

      VerticalType type;
      // Enum names match case-insensitively, for example "fraud" gives FS (2). Null or unmatched
      // text falls through to None.
      if( Enum.TryParse<VerticalType>(vertical, true, out type) )
        return ToVerticalId(type);

      return VerticalIds.None;
    }
  }
}

namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for stock (SAP) control table (workspace B7).
  /// </summary>
  [FieldIdsAttribute("B7", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class StockControlFieldIds {
#region Id constants
    public static int SAPDate = 0;

    /// <summary>
    /// SAP number
    /// </summary>
    public const int SAPNo = 4;

    /// <summary>
    /// Process Mode
    /// </summary>
    public const int SetofBooks = 5;
    public static int DayOfDelivery1;
    public static int DayOfDelivery2;
    public static int Dateline;
    public static int NumberofPacks;

    /// <summary>
    /// Client number
    /// </summary>
    public const int TenantNo = 4003;
#endregion
  }

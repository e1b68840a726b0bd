namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for stock (SAP) position table (workspace B8).
  /// </summary>
  [FieldIdsAttribute("B8", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class StockContPositionFieldIds {
#region Id constants

    /// <summary>
    /// Department
    /// </summary>
    public const int Department = 6;

    /// <summary>
    /// Item category bundle
    /// </summary>
    public const int ProdGrp = 7;

    /// <summary>
    /// Product
    /// </summary>
    public const int Product = 8;
    public static int SAPDate;

    /// <summary>
    /// Client number
    /// </summary>
    public const int TenantNo = 4003;
#endregion
  }

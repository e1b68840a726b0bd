namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for stock received statement table (workspace B6).
  /// </summary>
  [FieldIdsAttribute("B6", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class StockFieldIds {
#region Id constants

    /// <summary>
    /// Status number
    /// </summary>
    public const int StatNo = 0;

    /// <summary>
    /// Sequence No.
    /// </summary>
    public const int SeqNo = 1;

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
    public static int SetofBooks;
    public static int QtySAP1;
    public static int QtySAP2;

    /// <summary>
    /// Client number
    /// </summary>
    public const int TenantNo = 4003;
#endregion
  }

namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for Stuecklisten table (workspace BD).
  /// </summary>
  [FieldIdsAttribute("BD", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class StockCalculationFieldIds {
#region Id constants

    /// <summary>
    /// Status number
    /// </summary>
    public const int StatNo = 8;

    /// <summary>
    /// Sequence No.
    /// </summary>
    public const int SeqNo = 9;
#endregion
  }

namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for stock logbook table (workspace BB).
  /// </summary>
  [FieldIdsAttribute("BB", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class StockSetOfBooksFieldIds {
#region Id constants
    public const int Stock = 0;
    public const int SetofBooks = 1;

    /// <summary>
    /// User of new record
    /// </summary>
    public const int New = 4010;

    /// <summary>
    /// User of last change
    /// </summary>
    public const int Upd = 4011;

    /// <summary>
    /// Acknowledgement of deletion
    /// </summary>
    public const int DelCd = 4013;

    /// <summary>
    /// Assistance flag
    /// </summary>
    public const int Astnr = 4012;

    /// <summary>
    /// Security flag
    /// </summary>
    public const int CmCd = 4014;

    /// <summary>
    /// Client number
    /// </summary>
    public const int TenantNo = 4003;

    /// <summary>
    /// Status number
    /// </summary>
    public const int StatNo = 8;

    /// <summary>
    /// Sequence No.
    /// </summary>
    public const int SeqNo = 9;

    /// <summary>
    /// Time of new
    /// </summary>
    public const int NewTime = 4015;

    /// <summary>
    /// Time of last change
    /// </summary>
    public const int UpdTime = 4016;
#endregion
  }

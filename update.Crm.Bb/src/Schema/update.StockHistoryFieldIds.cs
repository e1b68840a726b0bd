namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for Supply & demand table (workspace BH).
  /// </summary>
  [FieldIdsAttribute("BH", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class StockHistoryFieldIds {
#region Id constants

    /// <summary>
    /// Status number
    /// </summary>
    public const int StockStatNo = 0;

    /// <summary>
    /// Sequence No.
    /// </summary>
    public const int StockSeqNo = 1;

    /// <summary>
    /// Status number
    /// </summary>
    public const int StatNo = 2;

    /// <summary>
    /// Sequence No.
    /// </summary>
    public const int SeqNo = 3;

    /// <summary>
    /// Quantity amount change
    /// </summary>
    public const int QtyChange = 4;

    /// <summary>
    /// Quantity amount before the change
    /// </summary>
    public const int QtyBefore = 5;

    /// <summary>
    /// Quantity amount after the change
    /// </summary>
    public const int QtyAfter = 6;

    /// <summary>
    /// Link type
    /// </summary>
    public const int LinkType = 4006;

    /// <summary>
    /// Link status number
    /// </summary>
    public const int LinkStatNo = 4007;

    /// <summary>
    /// Link sequence number
    /// </summary>
    public const int LinkSeqNo = 4008;
    public const int Deleted = 10;
    public const int Stocktaking = 11;
    public const int VoucherType = 12;
    public const int StVType = 13;

    /// <summary>
    /// Client number
    /// </summary>
    public const int TenantNo = 4003;
    public const int Link = 15;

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
    /// Time of new
    /// </summary>
    public const int NewTime = 4015;

    /// <summary>
    /// Time of last change
    /// </summary>
    public const int UpdTime = 4016;
#endregion
  }

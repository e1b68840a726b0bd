namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for sales sector table (workspace VB).
  /// </summary>
  [FieldIdsAttribute("VB", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class SalesSectorFieldIds {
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
    /// Sales organisation
    /// </summary>
    public const int SalesOrg = 2;

    /// <summary>
    /// Sales channel
    /// </summary>
    public const int SalesChannel = 3;

    /// <summary>
    /// Branch
    /// </summary>
    public const int Branch = 4;

    /// <summary>
    /// Sales channel of company
    /// </summary>
    public const int SalesChannelCo = 5;

    /// <summary>
    /// Branch of company
    /// </summary>
    public const int BranchCo = 6;

    /// <summary>
    /// Sales Group in Price Dialog (Currently Not Used)
    /// </summary>
    public const int SalesChannelPrice = 7;

    /// <summary>
    /// Branch in Price Dialog (Currently Not Used)
    /// </summary>
    public const int BranchPrice = 8;

    /// <summary>
    /// Sales sector name
    /// </summary>
    public const int SalesSectorName = 9;

    /// <summary>
    /// Document 1
    /// </summary>
    public const int Document1 = 10;

    /// <summary>
    /// Document 2
    /// </summary>
    public const int Document2 = 11;

    /// <summary>
    /// Search status
    /// </summary>
    public const int MatchupStatus = 12;

    /// <summary>
    /// Status date
    /// </summary>
    public const int MatchupDate = 13;

    /// <summary>
    /// Status time
    /// </summary>
    public const int MatchupTime = 14;

    /// <summary>
    /// Status action code
    /// </summary>
    public const int MatchupMode = 15;

    /// <summary>
    /// Description
    /// </summary>
    public const int Text = 16;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK1 = 17;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK2 = 18;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK3 = 19;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK4 = 20;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK5 = 21;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC1 = 22;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC2 = 23;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC3 = 24;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC4 = 25;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC5 = 26;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN1 = 27;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN2 = 28;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN3 = 29;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN4 = 30;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN5 = 31;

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

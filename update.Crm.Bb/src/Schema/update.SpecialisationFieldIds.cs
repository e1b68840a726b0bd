namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for Specialisation (database: kobo) table (workspace SP).
  /// </summary>
  [FieldIdsAttribute("SP", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class SpecialisationFieldIds {
#region Id constants

    /// <summary>
    /// Specialisation
    /// </summary>
    public const int Field = 0;

    /// <summary>
    /// Specialisation
    /// </summary>
    public const int Occupation = 1;

    /// <summary>
    /// Status number
    /// </summary>
    public const int StatNo = 2;

    /// <summary>
    /// Sequence No.
    /// </summary>
    public const int SeqNo = 3;

    /// <summary>
    /// Sector share
    /// </summary>
    public const int Share = 4;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK1 = 5;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK2 = 6;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK3 = 7;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC1 = 8;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC2 = 9;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC3 = 10;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN1 = 11;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN2 = 12;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN3 = 13;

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
    /// Company partner group
    /// </summary>
    public const int CoGrp = 19;

    /// <summary>
    /// Company partner No.
    /// </summary>
    public const int CoNo = 20;

    /// <summary>
    /// Person partner group
    /// </summary>
    public const int PeGrp = 21;

    /// <summary>
    /// Person partner number
    /// </summary>
    public const int PeNo = 22;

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

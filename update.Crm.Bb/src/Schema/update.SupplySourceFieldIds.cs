namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for Adversary table (workspace BQ).
  /// </summary>
  [FieldIdsAttribute("BQ", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class SupplySourceFieldIds {
#region Id constants

    /// <summary>
    /// Company partner group
    /// </summary>
    public const int CoGrp = 0;

    /// <summary>
    /// Company partner No.
    /// </summary>
    public const int CoNo = 1;

    /// <summary>
    /// Department
    /// </summary>
    public const int Department = 2;

    /// <summary>
    /// Item category bundle
    /// </summary>
    public const int ProdGrp = 3;

    /// <summary>
    /// Product
    /// </summary>
    public const int Product = 4;

    /// <summary>
    /// Item category bundle (3. participant)
    /// </summary>
    public const int ThirdPartyProdGrp = 5;

    /// <summary>
    /// Product (3rd participant)
    /// </summary>
    public const int ThirdPartyProd = 6;

    /// <summary>
    /// Adversary
    /// </summary>
    public const int Competit = 7;

    /// <summary>
    /// Dealer
    /// </summary>
    public const int Dealer = 8;

    /// <summary>
    /// Quantity
    /// </summary>
    public const int Quantity = 9;

    /// <summary>
    /// Unit price
    /// </summary>
    public const int UnitPrice = 10;

    /// <summary>
    /// Turnover
    /// </summary>
    public const int Revenue = 11;

    /// <summary>
    /// Description
    /// </summary>
    public const int Text = 12;

    /// <summary>
    /// Objection type
    /// </summary>
    public const int Objection = 13;
    public const int Currency = 4005;
    public const int FreeK1 = 15;
    public const int FreeK2 = 16;
    public const int FreeK3 = 17;
    public const int FreeC1 = 18;
    public const int FreeC2 = 19;
    public const int FreeC3 = 20;
    public const int FreeN1 = 21;
    public const int FreeN2 = 22;
    public const int FreeN3 = 23;
    public const int FreeD1 = 24;
    public const int FreeD2 = 25;
    public const int FreeD3 = 26;
    public const int FreeL1 = 27;
    public const int FreeL2 = 28;
    public const int FreeL3 = 29;
    public const int FreeDec1 = 30;
    public const int FreeDec2 = 31;
    public const int FreeDec3 = 32;
    public const int FreeP1 = 33;
    public const int FreeP2 = 34;
    public const int FreeP3 = 35;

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

namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for service contract position table (workspace WP).
  /// </summary>
  [FieldIdsAttribute("WP", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class ServiceContractPositionFieldIds {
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
    /// Person partner group
    /// </summary>
    public const int PeGrp = 2;

    /// <summary>
    /// Person partner number
    /// </summary>
    public const int PeNo = 3;

    /// <summary>
    /// Service contract status-number
    /// </summary>
    public const int ServiceContractStatNo = 4;

    /// <summary>
    /// Service contract sequence number
    /// </summary>
    public const int ServiceContractSeqNo = 5;

    /// <summary>
    /// Status number
    /// </summary>
    public const int StatNo = 6;

    /// <summary>
    /// Sequence No.
    /// </summary>
    public const int SeqNo = 7;

    /// <summary>
    /// Item number
    /// </summary>
    public const int ItemNo = 8;

    /// <summary>
    /// Description
    /// </summary>
    public const int ItemName = 9;

    /// <summary>
    /// Department
    /// </summary>
    public const int Department = 10;

    /// <summary>
    /// Item category bundle
    /// </summary>
    public const int ProductGroup = 11;

    /// <summary>
    /// Item name
    /// </summary>
    public const int Product = 12;

    /// <summary>
    /// Quantity
    /// </summary>
    public const int Quantity = 13;

    /// <summary>
    /// Selling price
    /// </summary>
    public const int SellingPrice = 14;

    /// <summary>
    /// Purchase price total
    /// </summary>
    public const int PurchasePrice = 15;

    /// <summary>
    /// Discount-%
    /// </summary>
    public const int DiscountP = 16;

    /// <summary>
    /// Margin (%)
    /// </summary>
    public const int MarginP = 17;

    /// <summary>
    /// Margin
    /// </summary>
    public const int Margin = 18;

    /// <summary>
    /// Gross total
    /// </summary>
    public const int GrossLinePrice = 19;

    /// <summary>
    /// Net total
    /// </summary>
    public const int NetLinePrice = 20;

    /// <summary>
    /// Service contract discount-%
    /// </summary>
    public const int ServiceContractDiscountP = 21;

    /// <summary>
    /// Value
    /// </summary>
    public const int LineValue = 22;

    /// <summary>
    /// Quantity amount
    /// </summary>
    public const int QuantityPerUnit = 23;

    /// <summary>
    /// Packaging unit
    /// </summary>
    public const int PackagingUnit = 24;

    /// <summary>
    /// Remarks
    /// </summary>
    public const int Text = 25;

    /// <summary>
    /// Item type
    /// </summary>
    public const int PositionType = 26;

    /// <summary>
    /// Currency identifier
    /// </summary>
    public const int Currency = 4005;

    /// <summary>
    /// VAT - rate
    /// </summary>
    public const int VATTaxRate = 28;

    /// <summary>
    /// VAT - amount
    /// </summary>
    public const int VATabs = 29;

    /// <summary>
    /// Value (incl. VAT)
    /// </summary>
    public const int ValueinclVAT = 30;

    /// <summary>
    /// Opportunity status-number
    /// </summary>
    public const int OpportunityStatNo = 31;

    /// <summary>
    /// Opportunity sequence number
    /// </summary>
    public const int OpportunitySeqNo = 32;

    /// <summary>
    /// Head ExtKey (unique document number in external system)
    /// </summary>
    public const int HeadExtKey = 33;

    /// <summary>
    /// Pos. ExtKey (consecutive number in the external system)
    /// </summary>
    public const int PosExtKey = 34;

    /// <summary>
    /// Branch
    /// </summary>
    public const int Branch = 35;

    /// <summary>
    /// Partial delivery allowed
    /// </summary>
    public const int PartialDelivery = 36;

    /// <summary>
    /// Charge
    /// </summary>
    public const int Charge = 37;

    /// <summary>
    /// Item category bundle
    /// </summary>
    public const int WareGroup = 38;

    /// <summary>
    /// Base unit of measure
    /// </summary>
    public const int BasicQtyUnit = 39;

    /// <summary>
    /// Packaging size in base units
    /// </summary>
    public const int BulkVolumes = 40;

    /// <summary>
    /// Sales unit
    /// </summary>
    public const int SalesQtyUnit = 41;

    /// <summary>
    /// Delivery condition
    /// </summary>
    public const int DelivCond1 = 42;

    /// <summary>
    /// Delivery condition 2
    /// </summary>
    public const int DelivCond2 = 43;

    /// <summary>
    /// Search status
    /// </summary>
    public const int MatchupStatus = 44;

    /// <summary>
    /// Status date
    /// </summary>
    public const int MatchupDate = 45;

    /// <summary>
    /// Status time
    /// </summary>
    public const int MatchupTime = 46;

    /// <summary>
    /// Status action code
    /// </summary>
    public const int MatchupMode = 47;

    /// <summary>
    /// Client number
    /// </summary>
    public const int TenantNo = 4003;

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

    /// <summary>
    /// Losepos
    /// </summary>
    public const int Link = 52;

    /// <summary>
    /// Artikel-Masterdaten
    /// </summary>
    public const int ItemMaster = 53;

    /// <summary>
    /// Opportunity
    /// </summary>
    public const int Opportunity = 54;

    /// <summary>
    /// Text
    /// </summary>
    public const int Description = 55;

    /// <summary>
    /// Selling price in 2nd currency
    /// </summary>
    public const int SellingPrice2C = 56;

    /// <summary>
    /// Purchase price total in 2nd currency
    /// </summary>
    public const int PurchasePrice2C = 57;

    /// <summary>
    /// Gross total in 2nd currency
    /// </summary>
    public const int GrossLinePrice2C = 58;

    /// <summary>
    /// Net total in 2nd currency
    /// </summary>
    public const int NetLinePrice2C = 59;

    /// <summary>
    /// Value in 2nd currency
    /// </summary>
    public const int LineValue2C = 60;

    /// <summary>
    /// Value (incl. VAT) in 2nd currency
    /// </summary>
    public const int ValueinclVAT2C = 61;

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
    /// inaktiv
    /// </summary>
    public const int Inactive = 67;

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

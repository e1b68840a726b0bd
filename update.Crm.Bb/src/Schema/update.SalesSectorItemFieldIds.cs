namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for sales sector assigned products table (workspace VA).
  /// </summary>
  [FieldIdsAttribute("VA", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class SalesSectorItemFieldIds {
#region Id constants

    /// <summary>
    /// Item number of the sales sector item
    /// </summary>
    public const int ItemNo = 0;

    /// <summary>
    /// Sales organisation
    /// </summary>
    public const int SalesOrg = 1;

    /// <summary>
    /// Sales channel
    /// </summary>
    public const int SalesChannel = 2;

    /// <summary>
    /// Status number
    /// </summary>
    public const int StatNo = 3;

    /// <summary>
    /// Sequence No.
    /// </summary>
    public const int SeqNo = 4;

    /// <summary>
    /// Item designation from item master
    /// </summary>
    public const int ItemName = 5;

    /// <summary>
    /// Item relevant for discount
    /// </summary>
    public const int DiscountIndicator = 6;

    /// <summary>
    /// Status for trade purposes
    /// </summary>
    public const int MaterialStatusBl = 7;

    /// <summary>
    /// Validity date of cross-plant status
    /// </summary>
    public const int MaterialStatusDate = 8;

    /// <summary>
    /// Minimum order quantity
    /// </summary>
    public const int MinOrderQuantity = 9;

    /// <summary>
    /// Minimum delivery quantity
    /// </summary>
    public const int MinDeliveryQuantity = 10;

    /// <summary>
    /// Maximum delivery quantity
    /// </summary>
    public const int MaxDeliveryQuantity = 11;

    /// <summary>
    /// Minimum order quantity
    /// </summary>
    public const int MinOrderQuantity2 = 12;

    /// <summary>
    /// Unit of measurement
    /// </summary>
    public const int DeliveryUnit = 13;

    /// <summary>
    /// Unit of measurement
    /// </summary>
    public const int DeliveryUnitUOM = 14;

    /// <summary>
    /// Unit of measurement
    /// </summary>
    public const int SalesUnit = 15;

    /// <summary>
    /// Item category group from material master
    /// </summary>
    public const int ItemCategoryGroup = 16;

    /// <summary>
    /// Plant
    /// </summary>
    public const int DeliveringPlant = 17;

    /// <summary>
    /// Product category from material master
    /// </summary>
    public const int ProductCategory = 18;

    /// <summary>
    /// Product group
    /// </summary>
    public const int ProdGrp = 19;

    /// <summary>
    /// Product
    /// </summary>
    public const int Product = 20;

    /// <summary>
    /// Reference materials for pricing
    /// </summary>
    public const int PricingReferenceItem = 21;

    /// <summary>
    /// Material is relevant for rebate
    /// </summary>
    public const int MaterialPricingGroup = 22;

    /// <summary>
    /// Accounting group
    /// </summary>
    public const int AccountGroup = 23;

    /// <summary>
    /// Process Inventory Management Retail
    /// </summary>
    public const int ListingProcedureStore = 24;

    /// <summary>
    /// Recalc.st.level (retailer)
    /// </summary>
    public const int ListingProcedureDistrCentre = 25;

    /// <summary>
    /// Listing (retailer)
    /// </summary>
    public const int ListingActive = 26;

    /// <summary>
    /// Search status
    /// </summary>
    public const int MatchupStatus = 27;

    /// <summary>
    /// Status date
    /// </summary>
    public const int MatchupDate = 28;

    /// <summary>
    /// Status time
    /// </summary>
    public const int MatchupTime = 29;

    /// <summary>
    /// Status action code
    /// </summary>
    public const int MatchupMode = 30;

    /// <summary>
    /// Description
    /// </summary>
    public const int Text = 31;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK1 = 32;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK2 = 33;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK3 = 34;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK4 = 35;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK5 = 36;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC1 = 37;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC2 = 38;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC3 = 39;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC4 = 40;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC5 = 41;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN1 = 42;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN2 = 43;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN3 = 44;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN4 = 45;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN5 = 46;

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

namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for service contract table (workspace WR).
  /// </summary>
  [FieldIdsAttribute("WR", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class ServiceContractFieldIds {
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
    /// Status number
    /// </summary>
    public const int StatNo = 4;

    /// <summary>
    /// Sequence No.
    /// </summary>
    public const int SeqNo = 5;

    /// <summary>
    /// Contract number
    /// </summary>
    public const int ContractNo = 6;

    /// <summary>
    /// Offer status number
    /// </summary>
    public const int OfferStatNo = 7;

    /// <summary>
    /// Offer sequence number
    /// </summary>
    public const int OfferSeqNo = 8;

    /// <summary>
    /// Customer offer No.
    /// </summary>
    public const int CustomerOfferNo = 9;

    /// <summary>
    /// Service contract type
    /// </summary>
    public const int ContractType = 10;

    /// <summary>
    /// Duration
    /// </summary>
    public const int Duration = 11;

    /// <summary>
    /// Duration unit
    /// </summary>
    public const int DurationUnit = 12;

    /// <summary>
    /// Begin date
    /// </summary>
    public const int BeginDate = 13;

    /// <summary>
    /// End date
    /// </summary>
    public const int EndDate = 14;

    /// <summary>
    /// Begin of payment date
    /// </summary>
    public const int BeginPaymentDate = 15;

    /// <summary>
    /// Billing cycle
    /// </summary>
    public const int BillingCycle = 16;

    /// <summary>
    /// Billing unit
    /// </summary>
    public const int BillingUnit = 17;

    /// <summary>
    /// Operation amount
    /// </summary>
    public const int BaseAmount = 18;

    /// <summary>
    /// Percentage rate
    /// </summary>
    public const int PercentageRate = 19;

    /// <summary>
    /// Service amount
    /// </summary>
    public const int ServiceAmount = 20;

    /// <summary>
    /// Flatrate surcharge
    /// </summary>
    public const int ServiceFlatCharge = 21;

    /// <summary>
    /// Service call cycle
    /// </summary>
    public const int ProactiveCycle = 22;

    /// <summary>
    /// Service call cycle unit
    /// </summary>
    public const int ProactiveUnit = 23;

    /// <summary>
    /// Response time SLA
    /// </summary>
    public const int ResponseTimeSLA = 24;

    /// <summary>
    /// Response time unit
    /// </summary>
    public const int ResponseTimeUnit = 25;

    /// <summary>
    /// Last (latest) appointment
    /// </summary>
    public const int LastAppointment = 26;

    /// <summary>
    /// Next appointment
    /// </summary>
    public const int NextAppointment = 27;

    /// <summary>
    /// Gross total
    /// </summary>
    public const int GrossTotal = 28;

    /// <summary>
    /// Net total
    /// </summary>
    public const int NetTotal = 29;

    /// <summary>
    /// Contract amount
    /// </summary>
    public const int ContractAmount = 30;

    /// <summary>
    /// Purchase price total
    /// </summary>
    public const int PurchasePrice = 31;

    /// <summary>
    /// Discount-%
    /// </summary>
    public const int DiscountP = 32;

    /// <summary>
    /// Discount amount
    /// </summary>
    public const int Discount = 33;

    /// <summary>
    /// Margin (%)
    /// </summary>
    public const int MarginP = 34;

    /// <summary>
    /// Margin
    /// </summary>
    public const int Margin = 35;

    /// <summary>
    /// VAT amount
    /// </summary>
    public const int VATabs = 36;

    /// <summary>
    /// Total amount (incl. VAT)
    /// </summary>
    public const int TotalAmount = 37;

    /// <summary>
    /// Responsible
    /// </summary>
    public const int RepID = 38;

    /// <summary>
    /// Rep. telesales group
    /// </summary>
    public const int RepGrpID = 39;

    /// <summary>
    /// Responsible
    /// </summary>
    public const int RepID2 = 40;

    /// <summary>
    /// Rep. telesales group
    /// </summary>
    public const int RepGrpID2 = 41;

    /// <summary>
    /// Signing data
    /// </summary>
    public const int SignDate = 42;

    /// <summary>
    /// ISO language key
    /// </summary>
    public const int Language = 43;

    /// <summary>
    /// Currency identifier
    /// </summary>
    public const int Currency = 4005;

    /// <summary>
    /// Service order activity type (business sector)
    /// </summary>
    public const int Activity = 45;

    /// <summary>
    /// Numerical value for service activity type
    /// </summary>
    public const int ActivityNo = 46;

    /// <summary>
    /// Price list
    /// </summary>
    public const int PriceList = 47;

    /// <summary>
    /// Delivery condition 1
    /// </summary>
    public const int DelivCond1 = 48;

    /// <summary>
    /// Delivery condition 2
    /// </summary>
    public const int DelivCond2 = 49;

    /// <summary>
    /// Payment condition
    /// </summary>
    public const int PaymentCondition = 50;

    /// <summary>
    /// Object status number
    /// </summary>
    public const int PropertyStatNo = 51;

    /// <summary>
    /// Object sequence number
    /// </summary>
    public const int PropertySeqNo = 52;

    /// <summary>
    /// Project status-number
    /// </summary>
    public const int ProjectStatNo = 53;

    /// <summary>
    /// Project sequence number
    /// </summary>
    public const int ProjectSeqNo = 54;

    /// <summary>
    /// Opportunity status-number
    /// </summary>
    public const int OpportunityStatNo = 55;

    /// <summary>
    /// Opportunity sequence number
    /// </summary>
    public const int OpportunitySeqNo = 56;

    /// <summary>
    /// Department
    /// </summary>
    public const int Department = 57;

    /// <summary>
    /// Item category bundle
    /// </summary>
    public const int ProductGroup = 58;

    /// <summary>
    /// Item-name
    /// </summary>
    public const int Product = 59;

    /// <summary>
    /// Head ExtKey (unique document number in external system)
    /// </summary>
    public const int HeadExtKey = 60;

    /// <summary>
    /// Sales organisation
    /// </summary>
    public const int SalesOrg = 61;

    /// <summary>
    /// Sales channel
    /// </summary>
    public const int SalesChannel = 62;

    /// <summary>
    /// Branch
    /// </summary>
    public const int Branch = 63;

    /// <summary>
    /// Partial delivery allowed
    /// </summary>
    public const int PartialDelivery = 64;

    /// <summary>
    /// Shipping conditions
    /// </summary>
    public const int DispatchCondition = 65;

    /// <summary>
    /// Search status
    /// </summary>
    public const int MatchupStatus = 66;

    /// <summary>
    /// Status date
    /// </summary>
    public const int MatchupDate = 67;

    /// <summary>
    /// Status time
    /// </summary>
    public const int MatchupTime = 68;

    /// <summary>
    /// Status action code
    /// </summary>
    public const int MatchupMode = 69;

    /// <summary>
    /// Subject
    /// </summary>
    public const int Text = 70;

    /// <summary>
    /// Comment
    /// </summary>
    public const int Comment = 71;

    /// <summary>
    /// Client number
    /// </summary>
    public const int TenantNo = 4003;

    /// <summary>
    /// Company partner group
    /// </summary>
    public const int CoGrp2 = 73;

    /// <summary>
    /// Company partner No.
    /// </summary>
    public const int CoNo2 = 74;

    /// <summary>
    /// Person partner group
    /// </summary>
    public const int PeGrp2 = 75;

    /// <summary>
    /// Person partner number
    /// </summary>
    public const int PeNo2 = 76;

    /// <summary>
    /// Company
    /// </summary>
    public const int Company2 = 77;

    /// <summary>
    /// Person partner
    /// </summary>
    public const int Person2 = 78;

    /// <summary>
    /// Company
    /// </summary>
    public const int Company = 79;

    /// <summary>
    /// Person partner
    /// </summary>
    public const int Person = 80;

    /// <summary>
    /// Offer
    /// </summary>
    public const int Offer = 81;

    /// <summary>
    /// Object
    /// </summary>
    public const int Property = 82;

    /// <summary>
    /// Project management
    /// </summary>
    public const int Project = 83;

    /// <summary>
    /// Opportunity
    /// </summary>
    public const int Opportunity = 84;

    /// <summary>
    /// Rep
    /// </summary>
    public const int Rep = 85;

    /// <summary>
    /// Telesales group
    /// </summary>
    public const int RepGrp = 86;

    /// <summary>
    /// Rep
    /// </summary>
    public const int Rep2 = 87;

    /// <summary>
    /// Telesales group
    /// </summary>
    public const int RepGrp2 = 88;

    /// <summary>
    /// Operation amount in 2nd currency
    /// </summary>
    public const int BaseAmount2C = 89;

    /// <summary>
    /// Service amount in 2nd currency
    /// </summary>
    public const int ServiceAmount2C = 90;

    /// <summary>
    /// Flatrate surcharge in 2nd currency
    /// </summary>
    public const int ServiceFlatCharge2C = 91;

    /// <summary>
    /// Gross total in 2nd currency
    /// </summary>
    public const int GrossTotal2C = 92;

    /// <summary>
    /// Net total in 2nd currency
    /// </summary>
    public const int NetTotal2C = 93;

    /// <summary>
    /// Contract amount in 2nd currency
    /// </summary>
    public const int ContractAmount2C = 94;

    /// <summary>
    /// Discount amount in 2nd currency
    /// </summary>
    public const int Discount2C = 95;

    /// <summary>
    /// Total amount (incl. VAT) in 2nd currency
    /// </summary>
    public const int TotalAmount2C = 96;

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
    /// Company
    /// </summary>
    public const int CoGrp3 = 102;

    /// <summary>
    /// Company
    /// </summary>
    public const int CoNo3 = 103;

    /// <summary>
    /// Person
    /// </summary>
    public const int PeGrp3 = 104;

    /// <summary>
    /// Person
    /// </summary>
    public const int PeNo3 = 105;

    /// <summary>
    /// Company
    /// </summary>
    public const int Company3 = 106;

    /// <summary>
    /// Person
    /// </summary>
    public const int Person3 = 107;

    /// <summary>
    /// inaktiv
    /// </summary>
    public const int Inactive = 108;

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

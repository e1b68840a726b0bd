/*
 * Assigns integer field numbers to the named fields of several tables, with one static class per
 * table. Each class is tagged by FieldIdsAttribute with a short string key and the Bb vertical. A
 * const member's value is compiled into each caller, so changing it reaches another assembly only
 * when that assembly is rebuilt. A static int member has no initializer, reads 0 until assigned
 * and is read at run time. No member calls another, and the classes share no state. A number means
 * something only together with its class: CoGrp is 28 in InterestsFieldIds but 0 in
 * OfferItemPartDeliveryFieldIds.
 */
using System;
using update.Crm.Schema;
using Enum = System.Enum;

namespace update.Crm.Bb.Schema
{
    using Contracts = update.Lib.Contracts;

    #region InterestsFieldIds

    /// <summary>
    /// Every member here is const. InterestGrp to Person run 0 to 22 in declaration order. Then
    /// come the shared 4010–4014 block, CoGrp to PeNo at 28 to 31, and NewTime and UpdTime. No
    /// member holds 23 to 27, so code that walks these fields should enumerate the members, not a
    /// numeric range.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("IT", Vertical = Contracts.VerticalType.Bb)]
    public static class InterestsFieldIds
    {
        /// <summary>
        /// Zero is a real field number in this class, so an int left at its default can't stand for
        /// "no field" when working with these ids.
        /// </summary>
        public const int InterestGrp = 0;
        public const int Interest = 1;
        public const int Date = 2;
        public const int StatNo = 3;
        public const int SeqNo = 4;
        public const int Quantity = 5;
        public const int Text = 6;
        public const int FreeK1 = 7;
        public const int FreeK2 = 8;
        public const int FreeK3 = 9;
        public const int FreeC1 = 10;
        public const int FreeC2 = 11;
        public const int FreeC3 = 12;
        public const int FreeN1 = 13;
        public const int FreeN2 = 14;
        public const int FreeN3 = 15;
        public const int FreeD1 = 16;
        public const int FreeD2 = 17;
        public const int FreeD3 = 18;
        public const int FreeL1 = 19;
        public const int FreeL2 = 20;
        public const int FreeL3 = 21;
        public const int Person = 22;
        /// <summary>
        /// New, Upd, Astnr, DelCd and CmCd carry 4010 to 4014 in every class of this file that
        /// declares them, so a number in that block maps to the same member name whichever class it
        /// came from. Declaration order differs from numeric order: Astnr is 4012 and DelCd is
        /// 4013, though DelCd is listed first.
        /// </summary>
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int CoGrp = 28;
        public const int CoNo = 29;
        public const int PeGrp = 30;
        public const int PeNo = 31;
        /// <summary>
        /// NewTime and UpdTime extend the shared block to 4015 and 4016 and keep those values in
        /// every class here that declares them, wherever they sit in the declaration list.
        /// </summary>
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
    #endregion

    #region ItemMasterFieldIds

    /// <summary>
    /// Mixes const and static members. The consts give fixed numbers from Department (2) to
    /// StockIneffective (43). Static fields are declared in the gaps between them, for example four
    /// static fields between Product (4) and QtyUnit (9).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("AR", Vertical = Contracts.VerticalType.Bb)]
    public static class ItemMasterFieldIds
    {
        public const int Department = 2;
        public const int ProdGrp = 3;
        public const int Product = 4;
        /// <summary>
        /// A static field, not a const: with no initializer it reads 0 until something assigns it,
        /// and readers see whatever value it holds at that moment. Because it is not a constant, it
        /// can't be a switch case label or an attribute argument. Changing a member between const
        /// and static changes how every caller binds to it, so all callers must be rebuilt.
        /// </summary>
        public static int Available;
        public static int AvailabDate;
        public static int Producer;
        public static int Document;
        /// <summary>
        /// QtyUnit and Packagingunit take 9 and 10. The next const, QuantityPrice, is 31, and
        /// fifteen static Free fields are declared between them.
        /// </summary>
        public const int QtyUnit = 9;
        public const int Packagingunit = 10;
        public static int FreeK1;
        public static int FreeK2;
        public static int FreeK3;
        public static int FreeC1;
        public static int FreeC2;
        public static int FreeC3;
        public static int FreeN1;
        public static int FreeN2;
        public static int FreeN3;
        public static int FreeD1;
        public static int FreeD2;
        public static int FreeD3;
        public static int FreeL1;
        public static int FreeL2;
        public static int FreeL3;
        public const int QuantityPrice = 31;
        /// <summary>
        /// These three static fields lie between QuantityPrice (31) and FreeP1 (35) and read 0
        /// until assigned, like the other static members of this class.
        /// </summary>
        public static int FreeDec1;
        public static int FreeDec2;
        public static int FreeDec3;
        public const int FreeP1 = 35;
        public const int FreeP2 = 36;
        public const int FreeP3 = 37;
        public const int FreeC4 = 38;
        public const int FreeC5 = 39;
        public const int FreeC6 = 40;
        public const int ProductCategory = 41;
        /// <summary>
        /// ProductCategory is 41 and this member is 43; no const in the class holds 0, 1 or 42.
        /// </summary>
        public const int StockIneffective = 43;
    }
    #endregion

    #region ItemMasterTextFieldIds

    /// <summary>
    /// ItemNo and the shared 4010–4016 block are const. Lang, Document, Description, IntDescrip,
    /// StatNo and SeqNo are static fields.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("AT", Vertical = Contracts.VerticalType.Bb)]
    public static class ItemMasterTextFieldIds
    {
        public const int ItemNo = 0;
        /// <summary>
        /// Until assigned, this and the other static fields of the class read 0, the same number
        /// the const ItemNo holds. A value of 0 therefore matches ItemNo and any unassigned static
        /// field alike.
        /// </summary>
        public static int Lang;
        public static int Document;
        public static int Description;
        public static int IntDescrip;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        /// <summary>
        /// StatNo and SeqNo are static here. OfferItemFieldIds declares members of the same names
        /// as consts 140 and 141, and OfferItemPartDeliveryFieldIds as consts 54 and 55.
        /// </summary>
        public static int StatNo;
        public static int SeqNo;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
    #endregion

    #region LeadStatusFieldIds

    /// <summary>
    /// Every member here is const. ProdGrp to RepID run 0 to 7, then comes the shared 4010–4014
    /// block. CoGrp to RepGrp run 13 to 22, followed by NewTime and UpdTime; no member holds 8 to
    /// 12.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("PI", Vertical = Contracts.VerticalType.Bb)]
    public static class LeadStatusFieldIds
    {
        public const int ProdGrp = 0;
        public const int Date = 1;
        public const int LeadStatus = 2;
        public const int Reason = 3;
        public const int NoDays = 4;
        /// <summary>
        /// The ID members and the members named without ID carry distinct numbers: SupporterID is 5
        /// while Supporter is 19, and RepID is 7 while Rep is 20.
        /// </summary>
        public const int SupporterID = 5;
        public const int ABC = 6;
        public const int RepID = 7;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int CoGrp = 13;
        public const int CoNo = 14;
        public const int PeGrp = 15;
        public const int PeNo = 16;
        public const int SupporterGrpID = 17;
        public const int RepGrpID = 18;
        public const int Supporter = 19;
        public const int Rep = 20;
        public const int SupporterGrp = 21;
        public const int RepGrp = 22;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
    #endregion

    #region MailingFieldIds

    /// <summary>
    /// Only ActivType (3) and UnitCost (10) are const. The other eight members are static fields
    /// that read 0 until assigned, so only these two can appear in switch labels or other constant
    /// expressions.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("BR", Vertical = Contracts.VerticalType.Bb)]
    public static class MailingFieldIds
    {
        public const int ActivType = 3;
        public const int UnitCost = 10;
        public static int SalesStage;
        public static int ActivityNo;
        public static int FreeDec1;
        public static int FreeDec2;
        public static int FreeDec3;
        public static int FreeP1;
        public static int FreeP2;
        public static int FreeP3;
    }
    #endregion

    #region OfferFieldIds

    /// <summary>
    /// The largest class here, mixing consts from SerNo (5) to NoPosCalculation (248) with many
    /// static fields between them. Numbered Free runs often start as static fields and turn const
    /// partway: FreeK4 and FreeK5 are static, while FreeK6 is 94.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("PR", Vertical = Contracts.VerticalType.Bb)]
    public static class OfferFieldIds
    {
        /// <summary>
        /// CustOfferNo is static here, while OrderFieldIds declares CustOfferNo as the const 6. A
        /// name can be const in one class and static in another, so check the class before using a
        /// member in a constant expression.
        /// </summary>
        public static int CustOfferNo;
        public const int SerNo = 5;
        public static int Supplier;
        public const int OfferStage = 9;
        public static int OfferDate;
        public const int GrossTotal = 11;
        public const int NetTotal = 12;
        public const int OfferValue = 13;
        public const int OptTotal = 14;
        public const int PurchasePrice = 15;
        public static int DiscP;
        public static int Discnt;
        public static int MarginP;
        public static int Margin;
        public const int MinPriceDiff = 20;
        public const int Subtotal = 21;
        public static int Completion;
        public static int ProbabilityP;
        public const int SalesRepID = 24;
        public const int Area = 26;
        public static int Competition;
        public static int Objection;
        public const int FollowUpDate = 29;
        public const int ORDate = 30;
        public const int InvDate = 31;
        public const int DelivDate = 32;
        public const int Lang = 33;
        public const int InquiryType = 35;
        public const int SubmissionType = 36;
        public const int InquiryNo = 37;
        public static int Document;
        public static int PriceBand;
        public static int CompPrice;
        public static int Activity;
        public const int ActivityNo = 42;
        public const int Initiative = 43;
        public const int CorpPriceList = 44;
        public const int PriceStatus = 45;
        public const int PriceListfrom = 46;
        public const int ValidTo = 47;
        public const int DelivCond1 = 48;
        public const int PaymCond = 49;
        public const int ProjectsStatNo = 50;
        public const int ProjectsSeqNo = 51;
        public const int ProjectStatNo = 52;
        public const int ProjectSeqNo = 53;
        public const int ProjectName = 54;
        public static int FreeK1;
        public static int FreeK2;
        public static int FreeK3;
        public static int FreeC1;
        public static int FreeC2;
        public static int FreeC3;
        public static int FreeN1;
        public static int FreeN2;
        public static int FreeN3;
        public static int FreeD1;
        public static int FreeD2;
        public static int FreeD3;
        public static int FreeL1;
        public static int FreeL2;
        public static int FreeL3;
        public static int Company;
        public const int CoPe = 71;
        public const int OffText = 72;
        /// <summary>
        /// Nothing is declared between OffText (72) and Validdays (80), so 73 to 79 belong to no
        /// member of this class.
        /// </summary>
        public const int Validdays = 80;
        public static int WtdOfferValue;
        public const int Department = 82;
        public const int ProdGrp = 83;
        public static int Product;
        public static int FreeDec1;
        public static int FreeDec2;
        public static int FreeDec3;
        public static int FreeP1;
        public static int FreeP2;
        public static int FreeP3;
        public const int Project = 91;
        public static int FreeK4;
        public static int FreeK5;
        /// <summary>
        /// Each const run of numbered Free fields here rises by one per member, so any value
        /// follows from the first. For example, FreeC6 is 101, so FreeC15 is 101 + (15 − 6) = 110,
        /// matching its declaration. The same holds for FreeN6–FreeN20 from 118 and FreeD6–FreeD20
        /// from 135.
        /// </summary>
        public const int FreeK6 = 94;
        public const int FreeK7 = 95;
        public const int FreeK8 = 96;
        public const int FreeK9 = 97;
        public const int FreeK10 = 98;
        public static int FreeC4;
        public static int FreeC5;
        public const int FreeC6 = 101;
        public const int FreeC7 = 102;
        public const int FreeC8 = 103;
        public const int FreeC9 = 104;
        public const int FreeC10 = 105;
        public const int FreeC11 = 106;
        public const int FreeC12 = 107;
        public const int FreeC13 = 108;
        public const int FreeC14 = 109;
        public const int FreeC15 = 110;
        public const int FreeC16 = 111;
        public const int FreeC17 = 112;
        public const int FreeC18 = 113;
        public const int FreeC19 = 114;
        public const int FreeC20 = 115;
        public static int FreeN4;
        public static int FreeN5;
        public const int FreeN6 = 118;
        public const int FreeN7 = 119;
        public const int FreeN8 = 120;
        public const int FreeN9 = 121;
        public const int FreeN10 = 122;
        public const int FreeN11 = 123;
        public const int FreeN12 = 124;
        public const int FreeN13 = 125;
        public const int FreeN14 = 126;
        public const int FreeN15 = 127;
        public const int FreeN16 = 128;
        public const int FreeN17 = 129;
        public const int FreeN18 = 130;
        public const int FreeN19 = 131;
        public const int FreeN20 = 132;
        public static int FreeD4;
        public static int FreeD5;
        public const int FreeD6 = 135;
        public const int FreeD7 = 136;
        public const int FreeD8 = 137;
        public const int FreeD9 = 138;
        public const int FreeD10 = 139;
        public const int FreeD11 = 140;
        public const int FreeD12 = 141;
        public const int FreeD13 = 142;
        public const int FreeD14 = 143;
        public const int FreeD15 = 144;
        public const int FreeD16 = 145;
        public const int FreeD17 = 146;
        public const int FreeD18 = 147;
        public const int FreeD19 = 148;
        public const int FreeD20 = 149;
        public static int FreeDec4;
        public static int FreeDec5;
        /// <summary>
        /// FreeDec6 to FreeDec10 run 152 to 156, and FreeP6 to FreeP8 run 159 to 161; each run
        /// follows two static fields of the same family.
        /// </summary>
        public const int FreeDec6 = 152;
        public const int FreeDec7 = 153;
        public const int FreeDec8 = 154;
        public const int FreeDec9 = 155;
        public const int FreeDec10 = 156;
        public static int FreeP4;
        public static int FreeP5;
        public const int FreeP6 = 159;
        public const int FreeP7 = 160;
        public const int FreeP8 = 161;
        /// <summary>
        /// FreeCHead1 to FreeCHead3 take 162 to 164; OrderFieldIds uses the same names at 136 to
        /// 138.
        /// </summary>
        public const int FreeCHead1 = 162;
        public const int FreeCHead2 = 163;
        public const int FreeCHead3 = 164;
        public static int InvProbP;
        /// <summary>
        /// VATabs is 166 here, 111 in OfferItemFieldIds and 139 in OrderFieldIds.
        /// </summary>
        public const int VATabs = 166;
        public const int OffValueinclVAT = 167;
        public const int PR2VOffValue = 168;
        public const int PR2VDiscount = 169;
        public static int PR2VWtdOfferValue;
        public const int PR2VGrossTotal = 171;
        public const int PR2VNetTotal = 172;
        public const int PR2VOptTotal = 173;
        public const int PR2VOffVinclVAT = 174;
        public static int HeadExtKey;
        public static int SalesOrg;
        public static int SalesChannel;
        public static int Branch;
        /// <summary>
        /// PartialDeliv is the only const among the static fields from HeadExtKey to MatchupMode.
        /// OrderFieldIds declares PartialDeliv as 24 and OfferItemFieldIds as 128.
        /// </summary>
        public const int PartialDeliv = 181;
        public static int DelivCond2;
        public static int DispatchCondition;
        public static int MatchupStatus;
        public static int MatchupDate;
        public static int MatchupTime;
        public static int MatchupMode;
        /// <summary>
        /// SalesRepGrpID, SalesRep and SalesRepGrp step by two (188, 190, 192), so 189 and 191
        /// belong to no member. OrderFieldIds repeats the pattern at 159, 161 and 163.
        /// </summary>
        public const int SalesRepGrpID = 188;
        public const int SalesRep = 190;
        public const int SalesRepGrp = 192;
        public static int ProblemResolutionStatNo;
        public static int ProblemResolutionSeqNo;
        public static int ProblemResolution;
        /// <summary>
        /// ServiceStatus to SCContractNo is an unbroken const run of 45 members, 198 to 242.
        /// OrderFieldIds has the same run in the same order at 169 to 213, with CreationDate and
        /// CreationTime in place of StartDate and StartTime. An Offer number therefore equals the
        /// Order number plus 29: SCBillingCycle is 196 in OrderFieldIds and 196 + 29 = 225 here.
        /// </summary>
        public const int ServiceStatus = 198;
        public const int StartDate = 199;
        public const int StartTime = 200;
        public const int DueDate = 201;
        public const int DueTime = 202;
        public const int CompletionDate = 203;
        public const int CompletionTime = 204;
        public const int ProblemDescription = 205;
        public const int Reason = 206;
        public const int Resolution = 207;
        public const int CreatedByID = 208;
        public const int CreatedBy = 209;
        public const int CreatedByGrpID = 210;
        public const int CreatedByGrp = 211;
        public const int CompletedByID = 212;
        public const int CompletedBy = 213;
        public const int CompletedByGrpID = 214;
        public const int CompletedByGrp = 215;
        public const int ServiceContractStatNo = 216;
        public const int ServiceContractSeqNo = 217;
        public const int ServiceContract = 218;
        public const int SCContractType = 219;
        public const int SCDuration = 220;
        public const int SCDurationUnit = 221;
        public const int SCBeginDate = 222;
        public const int SCEndDate = 223;
        public const int SCBeginPaymentDate = 224;
        public const int SCBillingCycle = 225;
        public const int SCBillingUnit = 226;
        public const int SCBaseAmount = 227;
        public const int SCPercentageRate = 228;
        public const int SCServiceAmount = 229;
        public const int SCServiceFlatCharge = 230;
        public const int SCProactiveCycle = 231;
        public const int SCProactiveUnit = 232;
        public const int SCResponseTimeSLA = 233;
        public const int SCResponseTimeUnit = 234;
        public const int SCLastAppointment = 235;
        public const int SCNextAppointment = 236;
        public const int SCText = 237;
        public const int SCComment = 238;
        public const int SCBaseAmount2C = 239;
        public const int SCServiceAmount2C = 240;
        public const int SCServiceFlatCharge2C = 241;
        public const int SCContractNo = 242;
        public static int VoucherType;
        public static int Stock;
        /// <summary>
        /// AccountingArea (245), NoPriceDiscount (247) and NoPosCalculation (248) are the last
        /// consts, with VoucherType, Stock and QtyFactor around them as static fields.
        /// OrderFieldIds has AccountingArea at 216, again 29 lower.
        /// </summary>
        public const int AccountingArea = 245;
        public static int QtyFactor;
        public const int NoPriceDiscount = 247;
        public const int NoPosCalculation = 248;
    }
    #endregion

    #region OfferItemFieldIds

    /// <summary>
    /// Every member here is const. OfferStatNo to ProbabilityP run 0 to 60 without a break. After
    /// the shared 4010–4014 block the numbers resume at 66, so 61 to 65 belong to no member. From
    /// there they are mostly consecutive up to 153, except Currency and the three Link ids, which
    /// take 4005 to 4008.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("AP", Vertical = Contracts.VerticalType.Bb)]
    public static class OfferItemFieldIds
    {
        public const int OfferStatNo = 0;
        public const int OfferSeqNo = 1;
        public const int PosNo = 2;
        public const int LineNo = 3;
        public const int ItemNo = 4;
        public const int ItemName = 5;
        public const int Department = 6;
        public const int ProdGrp = 7;
        public const int Product = 8;
        public const int Document = 9;
        public const int Quantity = 10;
        public const int SellingPrice = 11;
        public const int PurchasePrice = 12;
        public const int DiscP = 13;
        public const int MarginP = 14;
        public const int Margin = 15;
        public const int GrossLinePrice = 16;
        public const int NetLinePrice = 17;
        public const int OfferDiscntP = 18;
        public const int LineValue = 19;
        public const int Alt = 20;
        public const int Optional = 21;
        public const int MinPriceDiff = 22;
        public const int QtyUnit = 23;
        public const int Packagingunit = 24;
        public const int DelivDate = 25;
        public const int Text = 26;
        public const int Description = 27;
        /// <summary>
        /// FreeK1 to FreeL3 take 28 to 42 in one consecutive run. In OfferFieldIds the same names
        /// are static fields with no fixed number.
        /// </summary>
        public const int FreeK1 = 28;
        public const int FreeK2 = 29;
        public const int FreeK3 = 30;
        public const int FreeC1 = 31;
        public const int FreeC2 = 32;
        public const int FreeC3 = 33;
        public const int FreeN1 = 34;
        public const int FreeN2 = 35;
        public const int FreeN3 = 36;
        public const int FreeD1 = 37;
        public const int FreeD2 = 38;
        public const int FreeD3 = 39;
        public const int FreeL1 = 40;
        public const int FreeL2 = 41;
        public const int FreeL3 = 42;
        public const int PF_Co_Fixpr = 43;
        public const int PF_Corp_Fixpr = 44;
        public const int PF_Fix_CoGrp = 45;
        public const int PF_Fix_CoNo = 46;
        public const int PF_Specialpr = 47;
        public const int PF_SellDiffPr = 48;
        public const int PF_DiffQty = 49;
        public const int PF_Co_RebPgp = 50;
        public const int PF_Co_RebProd = 51;
        public const int PF_Co_RebType = 52;
        public const int PF_Corp_RebPgp = 53;
        public const int PF_Corp_RebProd = 54;
        public const int PF_Corp_RebType = 55;
        public const int PF_Reb_CoGrp = 56;
        public const int PF_Reb_CoNo = 57;
        public const int Status = 58;
        public const int OfferDate = 59;
        public const int ProbabilityP = 60;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int QuantityPrice = 66;
        public const int BasePriceList = 67;
        public const int BaseTerms = 68;
        public const int CalcPriceList = 69;
        public const int PositionType = 70;
        /// <summary>
        /// Currency takes 4005 although it is declared between PositionType (70) and FreeDec1 (72).
        /// So 71 belongs to no member, and a member's position in the list says nothing about its
        /// number.
        /// </summary>
        public const int Currency = 4005;
        public const int FreeDec1 = 72;
        public const int FreeDec2 = 73;
        public const int FreeDec3 = 74;
        public const int FreeP1 = 75;
        public const int FreeP2 = 76;
        public const int FreeP3 = 77;
        public const int FreeK4 = 78;
        public const int FreeK5 = 79;
        public const int FreeC4 = 80;
        public const int FreeC5 = 81;
        public const int FreeC6 = 82;
        public const int FreeC7 = 83;
        public const int FreeC8 = 84;
        public const int FreeC9 = 85;
        public const int FreeC10 = 86;
        public const int FreeN4 = 87;
        public const int FreeN5 = 88;
        public const int FreeN6 = 89;
        public const int FreeN7 = 90;
        public const int FreeN8 = 91;
        public const int FreeN9 = 92;
        public const int FreeN10 = 93;
        public const int FreeD4 = 94;
        public const int FreeD5 = 95;
        public const int FreeDec4 = 96;
        public const int FreeDec5 = 97;
        public const int FreeDec6 = 98;
        public const int FreeDec7 = 99;
        public const int FreeDec8 = 100;
        public const int FreeP4 = 101;
        public const int FreeP5 = 102;
        public const int FreeP6 = 103;
        public const int FreeP7 = 104;
        public const int FreeP8 = 105;
        public const int FreeCPos1 = 106;
        public const int FreeCPos2 = 107;
        public const int FreeCPos3 = 108;
        public const int InvProbP = 109;
        public const int VATTaxRate = 110;
        public const int VATabs = 111;
        public const int ValueinclVAT = 112;
        public const int OpportunityStatNo = 113;
        public const int OpportunitySeqNo = 114;
        public const int AP2VSellingPrice = 115;
        public const int AP2VPurchasePrice = 116;
        public const int AP2VGrossLinePrice = 117;
        public const int AP2VNetLinePrice = 118;
        public const int AP2VLineValue = 119;
        public const int AP2VValueinclVAT = 120;
        /// <summary>
        /// CoGrp to PeNo are 121 to 124 here. The same four names are 28–31 in InterestsFieldIds,
        /// 13–16 in LeadStatusFieldIds and 0–3 in OfferItemPartDeliveryFieldIds, so a number must
        /// be paired with its class.
        /// </summary>
        public const int CoGrp = 121;
        public const int CoNo = 122;
        public const int PeGrp = 123;
        public const int PeNo = 124;
        public const int HeadExtKey = 125;
        public const int PosExtKey = 126;
        public const int Branch = 127;
        public const int PartialDeliv = 128;
        public const int Charge = 129;
        public const int ProductGroup = 130;
        public const int BasicQtyUnit = 131;
        public const int DifferentialQuantity = 132;
        public const int SalesQtyUnit = 133;
        public const int DelivCond1 = 134;
        public const int DelivCond2 = 135;
        public const int MatchupStatus = 136;
        public const int MatchupDate = 137;
        public const int MatchupTime = 138;
        public const int MatchupMode = 139;
        public const int StatNo = 140;
        public const int SeqNo = 141;
        /// <summary>
        /// LinkType, LinkStatNo and LinkSeqNo take 4006 to 4008, next to Currency's 4005. Link
        /// itself is 145, after SeqNo (141), so no member holds 142 to 144.
        /// </summary>
        public const int LinkType = 4006;
        public const int LinkStatNo = 4007;
        public const int LinkSeqNo = 4008;
        public const int Link = 145;
        public const int ItemMaster = 146;
        public const int StockIneffective = 147;
        public const int StockIneffectiveInventory = 148;
        public const int ManualPurchase = 149;
        public const int PackUnit = 150;
        public const int NoPriceDiscount = 151;
        public const int NoCalculation = 152;
        public const int IgnoreOfferDiscount = 153;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
    #endregion

    #region OfferItemPartDeliveryFieldIds

    /// <summary>
    /// Every member here is const. CoGrp to FreeDec5 run 0 to 47 without a break, then the shared
    /// 4010–4016 block follows. OfferItemStatNo, StatNo and SeqNo take 53 to 55, leaving 48 to 52
    /// without a member.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("AL", Vertical = Contracts.VerticalType.Bb)]
    public static class OfferItemPartDeliveryFieldIds
    {
        public const int CoGrp = 0;
        public const int CoNo = 1;
        public const int PeGrp = 2;
        public const int PeNo = 3;
        public const int OfferStatNo = 4;
        public const int OfferSeqNo = 5;
        public const int OfferItemSeqNo = 6;
        public const int PosNo = 7;
        public const int DeliveryDatePlanned = 8;
        public const int Quantity = 9;
        public const int QtyUnit = 10;
        public const int DeliveryDateCurrent = 11;
        public const int DeliveryTime = 12;
        public const int DeliveryQuantity = 13;
        public const int MatchupStatus = 14;
        public const int MatchupDate = 15;
        public const int MatchupTime = 16;
        public const int MatchupMode = 17;
        /// <summary>
        /// The Free fields form six consecutive runs of five (K, C, N, D, L and Dec) from 18 to 47.
        /// For example, FreeN1 is 28, so FreeN3 is 28 + 2 = 30.
        /// </summary>
        public const int FreeK1 = 18;
        public const int FreeK2 = 19;
        public const int FreeK3 = 20;
        public const int FreeK4 = 21;
        public const int FreeK5 = 22;
        public const int FreeC1 = 23;
        public const int FreeC2 = 24;
        public const int FreeC3 = 25;
        public const int FreeC4 = 26;
        public const int FreeC5 = 27;
        public const int FreeN1 = 28;
        public const int FreeN2 = 29;
        public const int FreeN3 = 30;
        public const int FreeN4 = 31;
        public const int FreeN5 = 32;
        public const int FreeD1 = 33;
        public const int FreeD2 = 34;
        public const int FreeD3 = 35;
        public const int FreeD4 = 36;
        public const int FreeD5 = 37;
        public const int FreeL1 = 38;
        public const int FreeL2 = 39;
        public const int FreeL3 = 40;
        public const int FreeL4 = 41;
        public const int FreeL5 = 42;
        public const int FreeDec1 = 43;
        public const int FreeDec2 = 44;
        public const int FreeDec3 = 45;
        public const int FreeDec4 = 46;
        public const int FreeDec5 = 47;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int OfferItemStatNo = 53;
        public const int StatNo = 54;
        public const int SeqNo = 55;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
    #endregion

    #region OpportunityFieldIds

    /// <summary>
    /// Only OfferStatNo and OfferSeqNo, as consts 52 and 53. OrderFieldIds declares the same two
    /// names as static fields, and OfferItemPartDeliveryFieldIds as consts 4 and 5.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("Y1", Vertical = Contracts.VerticalType.Bb)]
    public static class OpportunityFieldIds
    {
        public const int OfferStatNo = 52;
        public const int OfferSeqNo = 53;
    }
    #endregion

    #region OpportunityProductsFieldIds

    /// <summary>
    /// ProdGrp and Product are 4 and 5, and OfferProdValue and OfferWtdProdValue are 12 and 13.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("Y5", Vertical = Contracts.VerticalType.Bb)]
    public static class OpportunityProductsFieldIds
    {
        public const int ProdGrp = 4;
        public const int Product = 5;
        public const int OfferProdValue = 12;
        public const int OfferWtdProdValue = 13;
        public const int F40_UNUSED = 40;
        public const int F41_UNUSED = 41;
    }
    #endregion

    #region OrderFieldIds

    /// <summary>
    /// Mixes consts from SerNo (3) to SumPOQ (220) with static fields. Several numbered Free runs
    /// switch from static to const later than in OfferFieldIds: FreeK6 to FreeK10 and FreeC6 to
    /// FreeC10 are static here but const in OfferFieldIds.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("AU", Vertical = Contracts.VerticalType.Bb)]
    public static class OrderFieldIds
    {
        public const int SerNo = 3;
        /// <summary>
        /// OfferStatNo and OfferSeqNo are static fields declared between SerNo (3) and CustOfferNo
        /// (6), so they read 0 until assigned.
        /// </summary>
        public static int OfferStatNo;
        public static int OfferSeqNo;
        public const int CustOfferNo = 6;
        public const int DeliveryAddr = 7;
        public const int CustOrderNo2 = 8;
        public const int CustRef = 9;
        public static int OrderDate;
        public const int OrdValue = 11;
        public const int PurchasePrice = 12;
        public const int DiscP = 13;
        public static int Discnt;
        public const int MarginP = 15;
        public static int Margin;
        public const int SalesRepID = 17;
        public const int Area = 19;
        public const int ORDate = 20;
        public const int InvDate = 21;
        public static int DelivDate;
        public const int PlannDelivDate = 23;
        public const int PartialDeliv = 24;
        public const int Lang = 25;
        public const int ActivityNo = 27;
        public const int Initiative = 28;
        public const int CorpPriceList = 29;
        public const int DelivCond1 = 30;
        public const int PaymCond = 31;
        public const int RevenueConsolidation = 32;
        public const int OrderText = 33;
        public const int ProjectsStatNo = 34;
        public const int ProjectsSeqNo = 35;
        public const int ProjectStatNo = 36;
        public const int ProjectSeqNo = 37;
        public static int FreeP1;
        public static int FreeP2;
        public static int FreeP3;
        public static int Company;
        public const int Project = 65;
        public static int FreeK6;
        public static int FreeK7;
        public static int FreeK8;
        public static int FreeK9;
        public static int FreeK10;
        public static int FreeC6;
        public static int FreeC7;
        public static int FreeC8;
        public static int FreeC9;
        public static int FreeC10;
        /// <summary>
        /// FreeC11 to FreeC20 run 80 to 89. After two static fields, FreeN6 to FreeN20 run 92 to
        /// 106, and FreeD6 to FreeD20 run 109 to 123.
        /// </summary>
        public const int FreeC11 = 80;
        public const int FreeC12 = 81;
        public const int FreeC13 = 82;
        public const int FreeC14 = 83;
        public const int FreeC15 = 84;
        public const int FreeC16 = 85;
        public const int FreeC17 = 86;
        public const int FreeC18 = 87;
        public const int FreeC19 = 88;
        public const int FreeC20 = 89;
        public static int FreeN4;
        public static int FreeN5;
        public const int FreeN6 = 92;
        public const int FreeN7 = 93;
        public const int FreeN8 = 94;
        public const int FreeN9 = 95;
        public const int FreeN10 = 96;
        public const int FreeN11 = 97;
        public const int FreeN12 = 98;
        public const int FreeN13 = 99;
        public const int FreeN14 = 100;
        public const int FreeN15 = 101;
        public const int FreeN16 = 102;
        public const int FreeN17 = 103;
        public const int FreeN18 = 104;
        public const int FreeN19 = 105;
        public const int FreeN20 = 106;
        public static int FreeD4;
        public static int FreeD5;
        public const int FreeD6 = 109;
        public const int FreeD7 = 110;
        public const int FreeD8 = 111;
        public const int FreeD9 = 112;
        public const int FreeD10 = 113;
        public const int FreeD11 = 114;
        public const int FreeD12 = 115;
        public const int FreeD13 = 116;
        public const int FreeD14 = 117;
        public const int FreeD15 = 118;
        public const int FreeD16 = 119;
        public const int FreeD17 = 120;
        public const int FreeD18 = 121;
        public const int FreeD19 = 122;
        public const int FreeD20 = 123;
        /// <summary>
        /// FreeDec6 is static, while FreeDec7 to FreeDec10 are the consts 127 to 130; no const
        /// holds 124 to 126.
        /// </summary>
        public static int FreeDec6;
        public const int FreeDec7 = 127;
        public const int FreeDec8 = 128;
        public const int FreeDec9 = 129;
        public const int FreeDec10 = 130;
        public static int FreeP4;
        public static int FreeP5;
        public const int FreeP6 = 133;
        public const int FreeP7 = 134;
        public const int FreeP8 = 135;
        public const int FreeCHead1 = 136;
        public const int FreeCHead2 = 137;
        public const int FreeCHead3 = 138;
        /// <summary>
        /// VATabs through AU2VOrderValueinclVAT form one consecutive run, 139 to 144, followed by a
        /// block of static fields up to MatchupMode.
        /// </summary>
        public const int VATabs = 139;
        public const int OrderValueinclVAT = 140;
        public const int AU2VOrderValue = 141;
        public const int AU2VPurchasePrice = 142;
        public const int AU2VDiscount = 143;
        public const int AU2VOrderValueinclVAT = 144;
        public static int HeadExtKey;
        public static int SalesOrg;
        public static int SalesChannel;
        public static int Branch;
        public static int DelivCond2;
        public static int DispatchCondition;
        public static int Document1;
        public static int Document2;
        public static int MatchupStatus;
        public static int MatchupDate;
        public static int MatchupTime;
        public static int MatchupMode;
        /// <summary>
        /// SalesRepGrpID, SalesRep and SalesRepGrp step by two (159, 161, 163), so 160 and 162
        /// belong to no member, as in OfferFieldIds.
        /// </summary>
        public const int SalesRepGrpID = 159;
        public const int SalesRep = 161;
        public const int SalesRepGrp = 163;
        public static int Offer;
        public static int ProblemResolutionStatNo;
        public static int ProblemResolutionSeqNo;
        public static int ProblemResolution;
        /// <summary>
        /// This is the same 45-member run as ServiceStatus to SCContractNo in OfferFieldIds, here
        /// at 169 to 213, each member 29 lower than its Offer counterpart. CreationDate and
        /// CreationTime stand where OfferFieldIds has StartDate and StartTime. Adding a member to
        /// one run but not the other would end that fixed offset.
        /// </summary>
        public const int ServiceStatus = 169;
        public const int CreationDate = 170;
        public const int CreationTime = 171;
        public const int DueDate = 172;
        public const int DueTime = 173;
        public const int CompletionDate = 174;
        public const int CompletionTime = 175;
        public const int ProblemDescription = 176;
        public const int Reason = 177;
        public const int Resolution = 178;
        public const int CreatedByID = 179;
        public const int CreatedBy = 180;
        public const int CreatedByGrpID = 181;
        public const int CreatedByGrp = 182;
        public const int CompletedByID = 183;
        public const int CompletedBy = 184;
        public const int CompletedByGrpID = 185;
        public const int CompletedByGrp = 186;
        public const int ServiceContractStatNo = 187;
        public const int ServiceContractSeqNo = 188;
        public const int ServiceContract = 189;
        public const int SCContractType = 190;
        public const int SCDuration = 191;
        public const int SCDurationUnit = 192;
        public const int SCBeginDate = 193;
        public const int SCEndDate = 194;
        public const int SCBeginPaymentDate = 195;
        public const int SCBillingCycle = 196;
        public const int SCBillingUnit = 197;
        public const int SCBaseAmount = 198;
        public const int SCPercentageRate = 199;
        public const int SCServiceAmount = 200;
        public const int SCServiceFlatCharge = 201;
        public const int SCProactiveCycle = 202;
        public const int SCProactiveUnit = 203;
        public const int SCResponseTimeSLA = 204;
        public const int SCResponseTimeUnit = 205;
        public const int SCLastAppointment = 206;
        public const int SCNextAppointment = 207;
        public const int SCText = 208;
        public const int SCComment = 209;
        public const int SCBaseAmount2C = 210;
        public const int SCServiceAmount2C = 211;
        public const int SCServiceFlatCharge2C = 212;
        public const int SCContractNo = 213;
        public static int VoucherType;
        public static int Stock;
        /// <summary>
        /// AccountingArea is 216, 29 lower than the 245 in OfferFieldIds, matching the offset of
        /// the service run above. Status, a static field, sits between QtyFactor and
        /// StockEffectivePositions.
        /// </summary>
        public const int AccountingArea = 216;
        public static int QtyFactor;
        public static int Status;
        /// <summary>
        /// StockEffectivePositions and SumPOQ, at 219 and 220, are the highest numbers in this
        /// class.
        /// </summary>
        public const int StockEffectivePositions = 219;
        public const int SumPOQ = 220;
    }
    #endregion
}

using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

using update.Lib.Contracts;
using update.Lib.Contracts.Services;

using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;

using update.Crm.BusinessObjects;
using update.Crm.Extensions;

namespace update.Crm.Bb.BusinessObjects
{
    /// <summary>
    /// Represents the OfferItem business object.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("AP", Vertical = VerticalType.Bb)]
    public class OfferItem : BusinessObjectBase
    {
        public OfferItem()
            : base(BusinessObjectTools.GetInfoAreaService("AP"))
        {
        }

        public OfferItem(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "AP"))
        {
        }

        public OfferItem(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "AP"), recordId)
        {
        }

        public OfferItem(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public OfferItem(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public OfferItem(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new OfferItem(this.InfoArea);
        }

        public Int16 OfferStatNo
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        public Int32 OfferSeqNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }

        public Int32 PosNo
        {
            get { return this.GetInt32(2); }
            set { this.Set(2, value); }
        }

        public Int16 LineNo
        {
            get { return this.GetInt16(3); }
            set { this.Set(3, value); }
        }

        public String ItemNo
        {
            get { return this.Get(4); }
            set { this.Set(4, value); }
        }

        public String ItemName
        {
            get { return this.Get(5); }
            set { this.Set(5, value); }
        }

        public String Department
        {
            get { return this.Get(6); }
            set { this.Set(6, value); }
        }

        public String ProdGrp
        {
            get { return this.Get(7); }
            set { this.Set(7, value); }
        }

        public String Product
        {
            get { return this.Get(8); }
            set { this.Set(8, value); }
        }

        public String Document
        {
            get { return this.Get(9); }
            set { this.Set(9, value); }
        }

        public Double Quantity
        {
            get { return this.GetDouble(10); }
            set { this.Set(10, value); }
        }

        public Double SellingPrice
        {
            get { return this.GetDouble(11); }
            set { this.Set(11, value); }
        }

        public Double PurchasePrice
        {
            get { return this.GetDouble(12); }
            set { this.Set(12, value); }
        }

        public Double DiscP
        {
            get { return this.GetPercent(13); }
            set { this.Set(13, value); }
        }

        public Double MarginP
        {
            get { return this.GetPercent(14); }
            set { this.Set(14, value); }
        }

        public Double Margin
        {
            get { return this.GetDouble(15); }
            set { this.Set(15, value); }
        }

        public Double GrossLinePrice
        {
            get { return this.GetDouble(16); }
            set { this.Set(16, value); }
        }

        public Double NetLinePrice
        {
            get { return this.GetDouble(17); }
            set { this.Set(17, value); }
        }

        public Double OfferDiscntP
        {
            get { return this.GetPercent(18); }
            set { this.Set(18, value); }
        }

        public Double LineValue
        {
            get { return this.GetDouble(19); }
            set { this.Set(19, value); }
        }

        public Boolean Alt
        {
            get { return this.GetBoolean(20); }
            set { this.Set(20, value); }
        }

        public Boolean Optional
        {
            get { return this.GetBoolean(21); }
            set { this.Set(21, value); }
        }

        public Boolean MinPriceDiff
        {
            get { return this.GetBoolean(22); }
            set { this.Set(22, value); }
        }

        public Double QtyUnit
        {
            get { return this.GetDouble(23); }
            set { this.Set(23, value); }
        }

        public String Packagingunit
        {
            get { return this.Get(24); }
            set { this.Set(24, value); }
        }

        public DateTime DelivDate
        {
            get { return this.GetDate(25); }
            set { this.Set(25, value); }
        }

        public String Text
        {
            get { return this.Get(26); }
            set { this.Set(26, value); }
        }

        public String Description
        {
            get { return this.Get(27); }
            set { this.Set(27, value); }
        }

        public String FreeK1
        {
            get { return this.Get(28); }
            set { this.Set(28, value); }
        }

        public String FreeK2
        {
            get { return this.Get(29); }
            set { this.Set(29, value); }
        }

        public String FreeK3
        {
            get { return this.Get(30); }
            set { this.Set(30, value); }
        }

        public String FreeC1
        {
            get { return this.Get(31); }
            set { this.Set(31, value); }
        }

        public String FreeC2
        {
            get { return this.Get(32); }
            set { this.Set(32, value); }
        }

        public String FreeC3
        {
            get { return this.Get(33); }
            set { this.Set(33, value); }
        }

        public Int32 FreeN1
        {
            get { return this.GetInt32(34); }
            set { this.Set(34, value); }
        }

        public Int32 FreeN2
        {
            get { return this.GetInt32(35); }
            set { this.Set(35, value); }
        }

        public Int32 FreeN3
        {
            get { return this.GetInt32(36); }
            set { this.Set(36, value); }
        }

        public DateTime FreeD1
        {
            get { return this.GetDate(37); }
            set { this.Set(37, value); }
        }

        public DateTime FreeD2
        {
            get { return this.GetDate(38); }
            set { this.Set(38, value); }
        }

        public DateTime FreeD3
        {
            get { return this.GetDate(39); }
            set { this.Set(39, value); }
        }

        public Boolean FreeL1
        {
            get { return this.GetBoolean(40); }
            set { this.Set(40, value); }
        }

        public Boolean FreeL2
        {
            get { return this.GetBoolean(41); }
            set { this.Set(41, value); }
        }

        public Boolean FreeL3
        {
            get { return this.GetBoolean(42); }
            set { this.Set(42, value); }
        }

        public Boolean PF_Co_Fixpr
        {
            get { return this.GetBoolean(43); }
            set { this.Set(43, value); }
        }

        public Boolean PF_Corp_Fixpr
        {
            get { return this.GetBoolean(44); }
            set { this.Set(44, value); }
        }

        public Int16 PF_Fix_CoGrp
        {
            get { return this.GetInt16(45); }
            set { this.Set(45, value); }
        }

        public Int32 PF_Fix_CoNo
        {
            get { return this.GetInt32(46); }
            set { this.Set(46, value); }
        }

        public Boolean PF_Specialpr
        {
            get { return this.GetBoolean(47); }
            set { this.Set(47, value); }
        }

        public Boolean PF_SellDiffPr
        {
            get { return this.GetBoolean(48); }
            set { this.Set(48, value); }
        }

        public Int16 PF_DiffQty
        {
            get { return this.GetInt16(49); }
            set { this.Set(49, value); }
        }

        public Boolean PF_Co_RebPgp
        {
            get { return this.GetBoolean(50); }
            set { this.Set(50, value); }
        }

        public Boolean PF_Co_RebProd
        {
            get { return this.GetBoolean(51); }
            set { this.Set(51, value); }
        }

        public Boolean PF_Co_RebType
        {
            get { return this.GetBoolean(52); }
            set { this.Set(52, value); }
        }

        public Boolean PF_Corp_RebPgp
        {
            get { return this.GetBoolean(53); }
            set { this.Set(53, value); }
        }

        public Boolean PF_Corp_RebProd
        {
            get { return this.GetBoolean(54); }
            set { this.Set(54, value); }
        }

        public Boolean PF_Corp_RebType
        {
            get { return this.GetBoolean(55); }
            set { this.Set(55, value); }
        }

        public Int16 PF_Reb_CoGrp
        {
            get { return this.GetInt16(56); }
            set { this.Set(56, value); }
        }

        public Int32 PF_Reb_CoNo
        {
            get { return this.GetInt32(57); }
            set { this.Set(57, value); }
        }

        public String Status
        {
            get { return this.Get(58); }
            set { this.Set(58, value); }
        }

        public DateTime OfferDate
        {
            get { return this.GetDate(59); }
            set { this.Set(59, value); }
        }

        public Int16 ProbabilityP
        {
            get { return this.GetPercentAsInt16(60); }
            set { this.Set(60, value); }
        }

        public DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        public DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        public Boolean DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        public Int16 Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        public Boolean CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        public Boolean QuantityPrice
        {
            get { return this.GetBoolean(66); }
            set { this.Set(66, value); }
        }

        public Double BasePriceList
        {
            get { return this.GetDouble(67); }
            set { this.Set(67, value); }
        }

        public Double BaseTerms
        {
            get { return this.GetDouble(68); }
            set { this.Set(68, value); }
        }

        public String CalcPriceList
        {
            get { return this.Get(69); }
            set { this.Set(69, value); }
        }

        public String PositionType
        {
            get { return this.Get(70); }
            set { this.Set(70, value); }
        }

        public String Currency
        {
            get { return this.Get(4005); }
            set { this.Set(4005, value); }
        }

        public Double FreeDec1
        {
            get { return this.GetDouble(72); }
            set { this.Set(72, value); }
        }

        public Double FreeDec2
        {
            get { return this.GetDouble(73); }
            set { this.Set(73, value); }
        }

        public Double FreeDec3
        {
            get { return this.GetDouble(74); }
            set { this.Set(74, value); }
        }

        public Double FreeP1
        {
            get { return this.GetPercent(75); }
            set { this.Set(75, value); }
        }

        public Double FreeP2
        {
            get { return this.GetPercent(76); }
            set { this.Set(76, value); }
        }

        public Double FreeP3
        {
            get { return this.GetPercent(77); }
            set { this.Set(77, value); }
        }

        public String FreeK4
        {
            get { return this.Get(78); }
            set { this.Set(78, value); }
        }

        public String FreeK5
        {
            get { return this.Get(79); }
            set { this.Set(79, value); }
        }

        public String FreeC4
        {
            get { return this.Get(80); }
            set { this.Set(80, value); }
        }

        public String FreeC5
        {
            get { return this.Get(81); }
            set { this.Set(81, value); }
        }

        public String FreeC6
        {
            get { return this.Get(82); }
            set { this.Set(82, value); }
        }

        public String FreeC7
        {
            get { return this.Get(83); }
            set { this.Set(83, value); }
        }

        public String FreeC8
        {
            get { return this.Get(84); }
            set { this.Set(84, value); }
        }

        public String FreeC9
        {
            get { return this.Get(85); }
            set { this.Set(85, value); }
        }

        public String FreeC10
        {
            get { return this.Get(86); }
            set { this.Set(86, value); }
        }

        public Int32 FreeN4
        {
            get { return this.GetInt32(87); }
            set { this.Set(87, value); }
        }

        public Int32 FreeN5
        {
            get { return this.GetInt32(88); }
            set { this.Set(88, value); }
        }

        public Int32 FreeN6
        {
            get { return this.GetInt32(89); }
            set { this.Set(89, value); }
        }

        public Int32 FreeN7
        {
            get { return this.GetInt32(90); }
            set { this.Set(90, value); }
        }

        public Int32 FreeN8
        {
            get { return this.GetInt32(91); }
            set { this.Set(91, value); }
        }

        public Int32 FreeN9
        {
            get { return this.GetInt32(92); }
            set { this.Set(92, value); }
        }

        public Int32 FreeN10
        {
            get { return this.GetInt32(93); }
            set { this.Set(93, value); }
        }

        public DateTime FreeD4
        {
            get { return this.GetDate(94); }
            set { this.Set(94, value); }
        }

        public DateTime FreeD5
        {
            get { return this.GetDate(95); }
            set { this.Set(95, value); }
        }

        public Double FreeDec4
        {
            get { return this.GetDouble(96); }
            set { this.Set(96, value); }
        }

        public Double FreeDec5
        {
            get { return this.GetDouble(97); }
            set { this.Set(97, value); }
        }

        public Double FreeDec6
        {
            get { return this.GetDouble(98); }
            set { this.Set(98, value); }
        }

        public Double FreeDec7
        {
            get { return this.GetDouble(99); }
            set { this.Set(99, value); }
        }

        public Double FreeDec8
        {
            get { return this.GetDouble(100); }
            set { this.Set(100, value); }
        }

        public Double FreeP4
        {
            get { return this.GetPercent(101); }
            set { this.Set(101, value); }
        }

        public Double FreeP5
        {
            get { return this.GetPercent(102); }
            set { this.Set(102, value); }
        }

        public Double FreeP6
        {
            get { return this.GetPercent(103); }
            set { this.Set(103, value); }
        }

        public Double FreeP7
        {
            get { return this.GetPercent(104); }
            set { this.Set(104, value); }
        }

        public Double FreeP8
        {
            get { return this.GetPercent(105); }
            set { this.Set(105, value); }
        }

        public String FreeCPos1
        {
            get { return this.Get(106); }
            set { this.Set(106, value); }
        }

        public String FreeCPos2
        {
            get { return this.Get(107); }
            set { this.Set(107, value); }
        }

        public String FreeCPos3
        {
            get { return this.Get(108); }
            set { this.Set(108, value); }
        }

        public Int16 InvProbP
        {
            get { return this.GetPercentAsInt16(109); }
            set { this.Set(109, value); }
        }

        public Double VATTaxRate
        {
            get { return this.GetPercent(110); }
            set { this.Set(110, value); }
        }

        public Double VATabs
        {
            get { return this.GetDouble(111); }
            set { this.Set(111, value); }
        }

        public Double ValueinclVAT
        {
            get { return this.GetDouble(112); }
            set { this.Set(112, value); }
        }

        public Int16 OpportunityStatNo
        {
            get { return this.GetInt16(113); }
            set { this.Set(113, value); }
        }

        public Int32 OpportunitySeqNo
        {
            get { return this.GetInt32(114); }
            set { this.Set(114, value); }
        }

        public String AP2VSellingPrice
        {
            get { return this.Get(115); }
            set { this.Set(115, value); }
        }

        public String AP2VPurchasePrice
        {
            get { return this.Get(116); }
            set { this.Set(116, value); }
        }

        public String AP2VGrossLinePrice
        {
            get { return this.Get(117); }
            set { this.Set(117, value); }
        }

        public String AP2VNetLinePrice
        {
            get { return this.Get(118); }
            set { this.Set(118, value); }
        }

        public String AP2VLineValue
        {
            get { return this.Get(119); }
            set { this.Set(119, value); }
        }

        public String AP2VValueinclVAT
        {
            get { return this.Get(120); }
            set { this.Set(120, value); }
        }

        public Int16 CoGrp
        {
            get { return this.GetInt16(121); }
            set { this.Set(121, value); }
        }

        public Int32 CoNo
        {
            get { return this.GetInt32(122); }
            set { this.Set(122, value); }
        }

        public Int16 PeGrp
        {
            get { return this.GetInt16(123); }
            set { this.Set(123, value); }
        }

        public Int32 PeNo
        {
            get { return this.GetInt32(124); }
            set { this.Set(124, value); }
        }

        public String HeadExtKey
        {
            get { return this.Get(125); }
            set { this.Set(125, value); }
        }

        public String PosExtKey
        {
            get { return this.Get(126); }
            set { this.Set(126, value); }
        }

        public String Branch
        {
            get { return this.Get(127); }
            set { this.Set(127, value); }
        }

        public Boolean PartialDeliv
        {
            get { return this.GetBoolean(128); }
            set { this.Set(128, value); }
        }

        public String Charge
        {
            get { return this.Get(129); }
            set { this.Set(129, value); }
        }

        public String ProductGroup
        {
            get { return this.Get(130); }
            set { this.Set(130, value); }
        }

        public String BasicQtyUnit
        {
            get { return this.Get(131); }
            set { this.Set(131, value); }
        }

        public Double DifferentialQuantity
        {
            get { return this.GetDouble(132); }
            set { this.Set(132, value); }
        }

        public String SalesQtyUnit
        {
            get { return this.Get(133); }
            set { this.Set(133, value); }
        }

        public String DelivCond1
        {
            get { return this.Get(134); }
            set { this.Set(134, value); }
        }

        public String DelivCond2
        {
            get { return this.Get(135); }
            set { this.Set(135, value); }
        }

        public String MatchupStatus
        {
            get { return this.Get(136); }
            set { this.Set(136, value); }
        }

        public DateTime MatchupDate
        {
            get { return this.GetDate(137); }
            set { this.Set(137, value); }
        }

        public TimeSpan MatchupTime
        {
            get { return this.GetTime(138); }
            set { this.Set(138, value); }
        }

        public String MatchupMode
        {
            get { return this.Get(139); }
            set { this.Set(139, value); }
        }

        public Int16 StatNo
        {
            get { return this.GetInt16(140); }
            set { this.Set(140, value); }
        }

        public Int32 SeqNo
        {
            get { return this.GetInt32(141); }
            set { this.Set(141, value); }
        }

        public String LinkType
        {
            get { return this.Get(4006); }
            set { this.Set(4006, value); }
        }

        public Int16 LinkStatNo
        {
            get { return this.GetInt16(4007); }
            set { this.Set(4007, value); }
        }

        public Int32 LinkSeqNo
        {
            get { return this.GetInt32(4008); }
            set { this.Set(4008, value); }
        }

        public String Link
        {
            get { return this.Get(145); }
            set { this.Set(145, value); }
        }

        public String ItemMaster
        {
            get { return this.Get(146); }
            set { this.Set(146, value); }
        }

        public Boolean StockIneffective
        {
            get { return this.GetBoolean(147); }
            set { this.Set(147, value); }
        }

        public String StockIneffectiveInventory
        {
            get { return this.Get(148); }
            set { this.Set(148, value); }
        }

        public Boolean ManualPurchase
        {
            get { return this.GetBoolean(149); }
            set { this.Set(149, value); }
        }

        public Int32 PackUnit
        {
            get { return this.GetInt32(150); }
            set { this.Set(150, value); }
        }

        public Boolean NoPriceDiscount
        {
            get { return this.GetBoolean(151); }
            set { this.Set(151, value); }
        }

        public Boolean NoCalculation
        {
            get { return this.GetBoolean(152); }
            set { this.Set(152, value); }
        }

        public Boolean IgnoreOfferDiscount
        {
            get { return this.GetBoolean(153); }
            set { this.Set(153, value); }
        }

        public TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        public TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }
}

namespace update.Crm.BusinessObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Extensions;
    using update.Lib.Contracts.Services;
    using update.Crm.Contracts;
    using update.Crm.Contracts.InfoAreaServices;

    [ExcludeFromCodeCoverage]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [BusinessObject("Y1")]
    public class Opportunity : BusinessObjectBase
    {
        public Opportunity()
            : base(BusinessObjectTools.GetInfoAreaService("Y1"))
        {
        }

        public Opportunity(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "Y1"), (String)null)
        {
        }
        public Opportunity(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "Y1"), recordId)
        {
        }
        
        public Opportunity(IInfoAreaService infoArea, String defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public Opportunity(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }
        public Opportunity(IBusinessObject bo)
            : base(bo)
        {
        }
        public override IBusinessObject CreateInstance()
        {
            return new Opportunity(this.InfoArea, (String)null);
        }
        public Int16 CoGrp
        {
            get { return this.GetInt16(0); }
            set { ((IBusinessObject)this).Set(0, value); }
        }
        public Int32 CoNo
        {
            get { return this.GetInt32(1); }
            set { ((IBusinessObject)this).Set(1, value); }
        }
        public Int16 PeGrp
        {
            get { return this.GetInt16(2); }
            set { ((IBusinessObject)this).Set(2, value); }
        }
        public Int32 PeNo
        {
            get { return this.GetInt32(3); }
            set { ((IBusinessObject)this).Set(3, value); }
        }
        public Int16 StatNo
        {
            get { return this.GetInt16(4); }
            set { ((IBusinessObject)this).Set(4, value); }
        }
        public Int32 SeqNo
        {
            get { return this.GetInt32(5); }
            set { ((IBusinessObject)this).Set(5, value); }
        }
        [BusinessObjectField("Opportunity")]
        public String Opportunity_
        {
            get { return this.Get(6); }
		    set { this.Set(6, value); }
        }
        public String OPForm
        {
            get { return this.Get(7); }
		    set { this.Set(7, value); }
        }
        public String OPType
        {
            get { return this.Get(8); }
		    set { this.Set(8, value); }
        }
        public String Level
        {
            get { return this.Get(9); }
		    set { this.Set(9, value); }
        }
        public Int32 ManagerID
        {
            get { return this.GetInt32(10); }
            set { ((IBusinessObject)this).Set(10, value); }
        }
        public Int32 ActManagerID
        {
            get { return this.GetInt32(11); }
            set { ((IBusinessObject)this).Set(11, value); }
        }
        public Int32 RepID
        {
            get { return this.GetInt32(12); }
            set { ((IBusinessObject)this).Set(12, value); }
        }
        public Int32 ProjManagerID
        {
            get { return this.GetInt32(13); }
            set { ((IBusinessObject)this).Set(13, value); }
        }
        public Int16 GroupID
        {
            get { return this.GetInt16(14); }
            set { ((IBusinessObject)this).Set(14, value); }
        }
        public Int16 Priority
        {
            get { return this.GetInt16(15); }
            set { ((IBusinessObject)this).Set(15, value); }
        }
        public String Status
        {
            get { return this.Get(16); }
		    set { this.Set(16, value); }
        }
        public String ABC
        {
            get { return this.Get(17); }
		    set { this.Set(17, value); }
        }
        public String ProdGr1
        {
            get { return this.Get(18); }
		    set { this.Set(18, value); }
        }
        public String ProdGr2
        {
            get { return this.Get(19); }
		    set { this.Set(19, value); }
        }
        public String ProdGr3
        {
            get { return this.Get(20); }
		    set { this.Set(20, value); }
        }
        public String ProdGr4
        {
            get { return this.Get(21); }
		    set { this.Set(21, value); }
        }
        public String ProdGr5
        {
            get { return this.Get(22); }
		    set { this.Set(22, value); }
        }
        public String Product1
        {
            get { return this.Get(23); }
		    set { this.Set(23, value); }
        }
        public String Product2
        {
            get { return this.Get(24); }
		    set { this.Set(24, value); }
        }
        public String Product3
        {
            get { return this.Get(25); }
		    set { this.Set(25, value); }
        }
        public String Product4
        {
            get { return this.Get(26); }
		    set { this.Set(26, value); }
        }
        public String Product5
        {
            get { return this.Get(27); }
		    set { this.Set(27, value); }
        }
        public String Value1
        {
            get { return this.Get(28); }
		    set { this.Set(28, value); }
        }
        public String Value2
        {
            get { return this.Get(29); }
		    set { this.Set(29, value); }
        }
        public String Value3
        {
            get { return this.Get(30); }
		    set { this.Set(30, value); }
        }
        public String Value4
        {
            get { return this.Get(31); }
		    set { this.Set(31, value); }
        }
        public String Value5
        {
            get { return this.Get(32); }
		    set { this.Set(32, value); }
        }
        public Double BudgCurrYr
        {
            get { return this.GetDouble(33); }
            set { ((IBusinessObject)this).Set(33, value); }
        }
        public Double BudgNextYr
        {
            get { return this.GetDouble(34); }
            set { ((IBusinessObject)this).Set(34, value); }
        }
        public String Value
        {
            get { return this.Get(35); }
		    set { this.Set(35, value); }
        }
        public String Currency
        {
            get { return this.Get(4005); }
		    set { this.Set(4005, value); }
        }
        public Double ProbabilityP
        {
            get { return this.GetPercent(37); }
            set { ((IBusinessObject)this).Set(37, value); }
        }
        public Double InvProbP
        {
            get { return this.GetPercent(38); }
            set { ((IBusinessObject)this).Set(38, value); }
        }
        public DateTime Completion
        {
            get { return this.GetDate(39); }
            set { ((IBusinessObject)this).Set(39, value); }
        }
        public Int16 Evaluation
        {
            get { return this.GetInt16(40); }
            set { ((IBusinessObject)this).Set(40, value); }
        }
        public Int16 ParticipantEvaluation
        {
            get { return this.GetInt16(41); }
            set { ((IBusinessObject)this).Set(41, value); }
        }
        public String Closed
        {
            get { return this.Get(42); }
		    set { this.Set(42, value); }
        }
        public DateTime CompletDate
        {
            get { return this.GetDate(43); }
            set { ((IBusinessObject)this).Set(43, value); }
        }
        public String Reason
        {
            get { return this.Get(44); }
		    set { this.Set(44, value); }
        }
        public String Document1
        {
            get { return this.Get(45); }
		    set { this.Set(45, value); }
        }
        public String Document2
        {
            get { return this.Get(46); }
		    set { this.Set(46, value); }
        }
        public String Document3
        {
            get { return this.Get(47); }
		    set { this.Set(47, value); }
        }
        public String Document4
        {
            get { return this.Get(48); }
		    set { this.Set(48, value); }
        }
        public String Document5
        {
            get { return this.Get(49); }
		    set { this.Set(49, value); }
        }
        public String CoPe
        {
            get { return this.Get(50); }
		    set { this.Set(50, value); }
        }
        public String Text
        {
            get { return this.Get(51); }
		    set { this.Set(51, value); }
        }
        public String OffValue1
        {
            get { return this.Get(54); }
		    set { this.Set(54, value); }
        }
        public String OffValue2
        {
            get { return this.Get(55); }
		    set { this.Set(55, value); }
        }
        public String OffValue3
        {
            get { return this.Get(56); }
		    set { this.Set(56, value); }
        }
        public String OffValue4
        {
            get { return this.Get(57); }
		    set { this.Set(57, value); }
        }
        public String OffValue5
        {
            get { return this.Get(58); }
		    set { this.Set(58, value); }
        }
        public String Envir11
        {
            get { return this.Get(59); }
		    set { this.Set(59, value); }
        }
        public String Envir12
        {
            get { return this.Get(60); }
		    set { this.Set(60, value); }
        }
        public String Envir13
        {
            get { return this.Get(61); }
		    set { this.Set(61, value); }
        }
        public String Envir21
        {
            get { return this.Get(62); }
		    set { this.Set(62, value); }
        }
        public String Envir22
        {
            get { return this.Get(63); }
		    set { this.Set(63, value); }
        }
        public String Envir23
        {
            get { return this.Get(64); }
		    set { this.Set(64, value); }
        }
        public String FreeK1
        {
            get { return this.Get(65); }
		    set { this.Set(65, value); }
        }
        public String FreeK2
        {
            get { return this.Get(66); }
		    set { this.Set(66, value); }
        }
        public String FreeK3
        {
            get { return this.Get(67); }
		    set { this.Set(67, value); }
        }
        public String FreeC1
        {
            get { return this.Get(68); }
		    set { this.Set(68, value); }
        }
        public String FreeC2
        {
            get { return this.Get(69); }
		    set { this.Set(69, value); }
        }
        public String FreeC3
        {
            get { return this.Get(70); }
		    set { this.Set(70, value); }
        }
        public String FreeC4
        {
            get { return this.Get(71); }
		    set { this.Set(71, value); }
        }
        public String FreeC5
        {
            get { return this.Get(72); }
		    set { this.Set(72, value); }
        }
        public String FreeC6
        {
            get { return this.Get(73); }
		    set { this.Set(73, value); }
        }
        public String FreeC7
        {
            get { return this.Get(74); }
		    set { this.Set(74, value); }
        }
        public String FreeC8
        {
            get { return this.Get(75); }
		    set { this.Set(75, value); }
        }
        public String FreeC9
        {
            get { return this.Get(76); }
		    set { this.Set(76, value); }
        }
        public String FreeC10
        {
            get { return this.Get(77); }
		    set { this.Set(77, value); }
        }
        public String FreeC11
        {
            get { return this.Get(78); }
		    set { this.Set(78, value); }
        }
        public String FreeC12
        {
            get { return this.Get(79); }
		    set { this.Set(79, value); }
        }
        public String FreeC13
        {
            get { return this.Get(80); }
		    set { this.Set(80, value); }
        }
        public String FreeC14
        {
            get { return this.Get(81); }
		    set { this.Set(81, value); }
        }
        public String FreeC15
        {
            get { return this.Get(82); }
		    set { this.Set(82, value); }
        }
        public String FreeC16
        {
            get { return this.Get(83); }
		    set { this.Set(83, value); }
        }
        public String FreeC17
        {
            get { return this.Get(84); }
		    set { this.Set(84, value); }
        }
        public String FreeC18
        {
            get { return this.Get(85); }
		    set { this.Set(85, value); }
        }
        public String FreeC19
        {
            get { return this.Get(86); }
		    set { this.Set(86, value); }
        }
        public String FreeC20
        {
            get { return this.Get(87); }
		    set { this.Set(87, value); }
        }
        public Int32 FreeN1
        {
            get { return this.GetInt32(88); }
            set { ((IBusinessObject)this).Set(88, value); }
        }
        public Int32 FreeN2
        {
            get { return this.GetInt32(89); }
            set { ((IBusinessObject)this).Set(89, value); }
        }
        public Int32 FreeN3
        {
            get { return this.GetInt32(90); }
            set { ((IBusinessObject)this).Set(90, value); }
        }
        public Int32 FreeN4
        {
            get { return this.GetInt32(91); }
            set { ((IBusinessObject)this).Set(91, value); }
        }
        public Int32 FreeN5
        {
            get { return this.GetInt32(92); }
            set { ((IBusinessObject)this).Set(92, value); }
        }
        public Int32 FreeN6
        {
            get { return this.GetInt32(93); }
            set { ((IBusinessObject)this).Set(93, value); }
        }
        public Int32 FreeN7
        {
            get { return this.GetInt32(94); }
            set { ((IBusinessObject)this).Set(94, value); }
        }
        public Int32 FreeN8
        {
            get { return this.GetInt32(95); }
            set { ((IBusinessObject)this).Set(95, value); }
        }
        public Int32 FreeN9
        {
            get { return this.GetInt32(96); }
            set { ((IBusinessObject)this).Set(96, value); }
        }
        public Int32 FreeN10
        {
            get { return this.GetInt32(97); }
            set { ((IBusinessObject)this).Set(97, value); }
        }
        public Int32 FreeN11
        {
            get { return this.GetInt32(98); }
            set { ((IBusinessObject)this).Set(98, value); }
        }
        public Int32 FreeN12
        {
            get { return this.GetInt32(99); }
            set { ((IBusinessObject)this).Set(99, value); }
        }
        public Int32 FreeN13
        {
            get { return this.GetInt32(100); }
            set { ((IBusinessObject)this).Set(100, value); }
        }
        public Int32 FreeN14
        {
            get { return this.GetInt32(101); }
            set { ((IBusinessObject)this).Set(101, value); }
        }
        public Int32 FreeN15
        {
            get { return this.GetInt32(102); }
            set { ((IBusinessObject)this).Set(102, value); }
        }
        public Int32 FreeN16
        {
            get { return this.GetInt32(103); }
            set { ((IBusinessObject)this).Set(103, value); }
        }
        public Int32 FreeN17
        {
            get { return this.GetInt32(104); }
            set { ((IBusinessObject)this).Set(104, value); }
        }
        public Int32 FreeN18
        {
            get { return this.GetInt32(105); }
            set { ((IBusinessObject)this).Set(105, value); }
        }
        public Int32 FreeN19
        {
            get { return this.GetInt32(106); }
            set { ((IBusinessObject)this).Set(106, value); }
        }
        public Int32 FreeN20
        {
            get { return this.GetInt32(107); }
            set { ((IBusinessObject)this).Set(107, value); }
        }
        public DateTime FreeD1
        {
            get { return this.GetDate(108); }
            set { ((IBusinessObject)this).Set(108, value); }
        }
        public DateTime FreeD2
        {
            get { return this.GetDate(109); }
            set { ((IBusinessObject)this).Set(109, value); }
        }
        public DateTime FreeD3
        {
            get { return this.GetDate(110); }
            set { ((IBusinessObject)this).Set(110, value); }
        }
        public DateTime FreeD4
        {
            get { return this.GetDate(111); }
            set { ((IBusinessObject)this).Set(111, value); }
        }
        public DateTime FreeD5
        {
            get { return this.GetDate(112); }
            set { ((IBusinessObject)this).Set(112, value); }
        }
        public DateTime FreeD6
        {
            get { return this.GetDate(113); }
            set { ((IBusinessObject)this).Set(113, value); }
        }
        public DateTime FreeD7
        {
            get { return this.GetDate(114); }
            set { ((IBusinessObject)this).Set(114, value); }
        }
        public DateTime FreeD8
        {
            get { return this.GetDate(115); }
            set { ((IBusinessObject)this).Set(115, value); }
        }
        public DateTime FreeD9
        {
            get { return this.GetDate(116); }
            set { ((IBusinessObject)this).Set(116, value); }
        }
        public DateTime FreeD10
        {
            get { return this.GetDate(117); }
            set { ((IBusinessObject)this).Set(117, value); }
        }
        public Boolean FreeL1
        {
            get { return this.GetBoolean(118); }
            set { ((IBusinessObject)this).Set(118, value); }
        }
        public Boolean FreeL2
        {
            get { return this.GetBoolean(119); }
            set { ((IBusinessObject)this).Set(119, value); }
        }
        public Boolean FreeL3
        {
            get { return this.GetBoolean(120); }
            set { ((IBusinessObject)this).Set(120, value); }
        }
        public Double FreeDec1
        {
            get { return this.GetDouble(121); }
            set { ((IBusinessObject)this).Set(121, value); }
        }
        public Double FreeDec2
        {
            get { return this.GetDouble(122); }
            set { ((IBusinessObject)this).Set(122, value); }
        }
        public Double FreeDec3
        {
            get { return this.GetDouble(123); }
            set { ((IBusinessObject)this).Set(123, value); }
        }
        public Double FreeP1
        {
            get { return this.GetPercent(124); }
            set { ((IBusinessObject)this).Set(124, value); }
        }
        public Double FreeP2
        {
            get { return this.GetPercent(125); }
            set { ((IBusinessObject)this).Set(125, value); }
        }
        public Double FreeP3
        {
            get { return this.GetPercent(126); }
            set { ((IBusinessObject)this).Set(126, value); }
        }
        public String Supplier
        {
            get { return this.Get(127); }
		    set { this.Set(127, value); }
        }
        public String Supplier2
        {
            get { return this.Get(128); }
		    set { this.Set(128, value); }
        }
        public String Supplier3
        {
            get { return this.Get(129); }
		    set { this.Set(129, value); }
        }
        public String Producer
        {
            get { return this.Get(130); }
		    set { this.Set(130, value); }
        }
        public String Manufacturer2
        {
            get { return this.Get(131); }
		    set { this.Set(131, value); }
        }
        public String Manufacturer3
        {
            get { return this.Get(132); }
		    set { this.Set(132, value); }
        }
        public String Department
        {
            get { return this.Get(133); }
		    set { this.Set(133, value); }
        }
        public String RelatedProduct
        {
            get { return this.Get(134); }
		    set { this.Set(134, value); }
        }
        public String SuppEquip1
        {
            get { return this.Get(135); }
		    set { this.Set(135, value); }
        }
        public String SuppEquip2
        {
            get { return this.Get(136); }
		    set { this.Set(136, value); }
        }
        public String SuppEquip3
        {
            get { return this.Get(137); }
		    set { this.Set(137, value); }
        }
        public String SuppEquip4
        {
            get { return this.Get(138); }
		    set { this.Set(138, value); }
        }
        public String SuppEquip5
        {
            get { return this.Get(139); }
		    set { this.Set(139, value); }
        }
        public DateTime New
        {
            get { return this.GetDate(4010); }
            set { ((IBusinessObject)this).Set(4010, value); }
        }
        public DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { ((IBusinessObject)this).Set(4011, value); }
        }
        public Boolean DelCd
        {
            get { return this.GetBoolean(4013); }
            set { ((IBusinessObject)this).Set(4013, value); }
        }
        public Int16 Astnr
        {
            get { return this.GetInt16(4012); }
            set { ((IBusinessObject)this).Set(4012, value); }
        }
        public Boolean CmCd
        {
            get { return this.GetBoolean(4014); }
            set { ((IBusinessObject)this).Set(4014, value); }
        }
        public Double TotalProdValue
        {
            get { return this.GetDouble(145); }
            set { ((IBusinessObject)this).Set(145, value); }
        }
        public Double WtdTotalProdValue
        {
            get { return this.GetDouble(146); }
            set { ((IBusinessObject)this).Set(146, value); }
        }
        public Double OPWtdTotalProdValue
        {
            get { return this.GetDouble(147); }
            set { ((IBusinessObject)this).Set(147, value); }
        }
        public Double Y5TotalProdValue
        {
            get { return this.GetDouble(148); }
            set { ((IBusinessObject)this).Set(148, value); }
        }
        public Double Y5WtdTotalProdValue
        {
            get { return this.GetDouble(149); }
            set { ((IBusinessObject)this).Set(149, value); }
        }
        public String Y12VTotalProdValue
        {
            get { return this.Get(150); }
		    set { this.Set(150, value); }
        }
        public String Y12VWtdTotalProdValue
        {
            get { return this.Get(151); }
		    set { this.Set(151, value); }
        }
        public String Y12VOPWtdTotalProdValue
        {
            get { return this.Get(152); }
		    set { this.Set(152, value); }
        }
        public Int32 ManagerGrpID
        {
            get { return this.GetInt32(153); }
            set { ((IBusinessObject)this).Set(153, value); }
        }
        public Int32 ActManagerGrpID
        {
            get { return this.GetInt32(154); }
            set { ((IBusinessObject)this).Set(154, value); }
        }
        public Int32 RepGrpID
        {
            get { return this.GetInt32(155); }
            set { ((IBusinessObject)this).Set(155, value); }
        }
        public Int32 ProjManagerGrpID
        {
            get { return this.GetInt32(156); }
            set { ((IBusinessObject)this).Set(156, value); }
        }
        public String Manager
        {
            get { return this.Get(157); }
		    set { this.Set(157, value); }
        }
        public String ActManager
        {
            get { return this.Get(158); }
		    set { this.Set(158, value); }
        }
        public String Rep
        {
            get { return this.Get(159); }
		    set { this.Set(159, value); }
        }
        public String ProjManager
        {
            get { return this.Get(160); }
		    set { this.Set(160, value); }
        }
        public String ManagerGrp
        {
            get { return this.Get(161); }
		    set { this.Set(161, value); }
        }
        public String ActManagerGrp
        {
            get { return this.Get(162); }
		    set { this.Set(162, value); }
        }
        public String RepGrp
        {
            get { return this.Get(163); }
		    set { this.Set(163, value); }
        }
        public String ProjManagerGrp
        {
            get { return this.Get(164); }
		    set { this.Set(164, value); }
        }
        public String Company
        {
            get { return this.Get(165); }
		    set { this.Set(165, value); }
        }
        public String Person
        {
            get { return this.Get(166); }
		    set { this.Set(166, value); }
        }
        public String BudgCurrYr2C
        {
            get { return this.Get(167); }
		    set { this.Set(167, value); }
        }
        public String BudgNextYr2C
        {
            get { return this.Get(168); }
		    set { this.Set(168, value); }
        }
        public Int16 SalesCycleStatNo
        {
            get { return this.GetInt16(169); }
            set { ((IBusinessObject)this).Set(169, value); }
        }
        public Int32 SalesCycleSeqNo
        {
            get { return this.GetInt32(170); }
            set { ((IBusinessObject)this).Set(170, value); }
        }
        public String SalesCycle
        {
            get { return this.Get(171); }
		    set { this.Set(171, value); }
        }
        public TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { ((IBusinessObject)this).Set(4015, value); }
        }
        public TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { ((IBusinessObject)this).Set(4016, value); }
        }
    }
}

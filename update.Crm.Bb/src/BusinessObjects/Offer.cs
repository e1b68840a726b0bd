using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

#pragma warning disable 1591

namespace update.Crm.Bb.BusinessObjects
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("PR", Vertical = VerticalType.Construction)]
    public class Offer : update.Crm.BusinessObjects.Offer
    {
        public Offer() : base(BusinessObjectTools.GetInfoAreaService("PR")) { }

        public Offer(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "PR"))
        { }

        public Offer(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "PR"), recordId)
        { }

        public Offer(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

        public Offer(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }

        public Offer(IBusinessObject bo) : base(bo) { }

        public override IBusinessObject CreateInstance() { return new Offer(InfoArea); }

        /// <summary>
        /// Serial Number
        /// </summary>
        public short SerNo
        {
            get { return this.GetInt16(5); }
            set { this.Set(5, value); }
        }

        /// <summary>
        /// Offer Stage
        /// </summary>
        public string OfferStage
        {
            get { return Get(9); }
            set { Set(9, value); }
        }

        /// <summary>
        /// Gross total
        /// </summary>
        public double GrossTotal
        {
            get { return this.GetDouble(11); }
            set { this.Set(11, value); }
        }

        /// <summary>
        /// Net total
        /// </summary>
        public double NetTotal
        {
            get { return this.GetDouble(12); }
            set { this.Set(12, value); }
        }

        /// <summary>
        /// Offer value
        /// </summary>
        public double OfferValue
        {
            get { return this.GetDouble(13); }
            set { this.Set(13, value); }
        }

        /// <summary>
        /// Optional total
        /// </summary>
        public double OptTotal
        {
            get { return this.GetDouble(14); }
            set { this.Set(14, value); }
        }

        /// <summary>
        /// Purchase price
        /// </summary>
        public double PurchasePrice
        {
            get { return this.GetDouble(15); }
            set { this.Set(15, value); }
        }

        /// <summary>
        /// Minimum PriceDifference
        /// </summary>
        public bool MinPriceDiff
        {
            get { return this.GetBoolean(20); }
            set { this.Set(20, value); }
        }

        /// <summary>
        /// Subtotal
        /// </summary>
        public bool Subtotal
        {
            get { return this.GetBoolean(21); }
            set { this.Set(21, value); }
        }

        /// <summary>
        /// SalesRepID
        /// </summary>
        public int SalesRepID
        {
            get { return this.GetInt32(24, 0); }
            set { this.Set(24, value); }
        }

        /// <summary>
        /// Area assessment
        /// </summary>
        public string Area
        {
            get { return Get(26); }
            set { Set(26, value); }
        }

        /// <summary>
        /// Follow-Up Date
        /// </summary>
        public DateTime FollowUpDate
        {
            get { return this.GetDate(29); }
            set { this.Set(29, value); }
        }

        /// <summary>
        /// OR Date
        /// </summary>
        public DateTime ORDate
        {
            get { return this.GetDate(30); }
            set { this.Set(30, value); }
        }

        /// <summary>
        /// Inv Date
        /// </summary>
        public DateTime InvDate
        {
            get { return this.GetDate(31); }
            set { this.Set(31, value); }
        }

        /// <summary>
        /// Language
        /// </summary>
        public string Lang
        {
            get { return Get(33); }
            set { Set(33, value); }
        }

        /// <summary>
        /// Inquiry Type
        /// </summary>
        public string InquiryType
        {
            get { return Get(35); }
            set { Set(35, value); }
        }

        /// <summary>
        /// SubmissionType
        /// </summary>
        public string SubmissionType
        {
            get { return Get(36); }
            set { Set(36, value); }
        }

        /// <summary>
        /// InquiryNo
        /// </summary>
        public string InquiryNo
        {
            get { return Get(37); }
            set { Set(37, value); }
        }

        /// <summary>
        /// Activity
        /// </summary>
        public string ActivityNo
        {
            get { return Get(42); }
            set { Set(42, value); }
        }

        /// <summary>
        /// Initiative
        /// </summary>
        public string Initiative
        {
            get { return Get(43); }
            set { Set(43, value); }
        }

        /// <summary>
        /// Corp price list
        /// </summary>
        public string CorpPriceList
        {
            get { return Get(44); }
            set { Set(44, value); }
        }

        /// <summary>
        /// Price status
        /// </summary>
        public string PriceStatus
        {
            get { return Get(45); }
            set { Set(45, value); }
        }

        /// <summary>
        /// Valid from
        /// </summary>
        public DateTime PriceListfrom
        {
            get { return this.GetDate(46); }
            set { this.Set(46, value); }
        }

        /// <summary>
        /// Valid to
        /// </summary>
        public DateTime ValidTo
        {
            get { return this.GetDate(47); }
            set { this.Set(47, value); }
        }

        /// <summary>
        /// Delivery condition 1
        /// </summary>
        public string DelivCond1
        {
            get { return Get(48); }
            set { Set(48, value); }
        }

        /// <summary>
        /// Payment condition
        /// </summary>
        public string PaymCond
        {
            get { return Get(49); }
            set { Set(49, value); }
        }

        /// <summary>
        /// Project status number
        /// </summary>
        public short ProjectsStatNo
        {
            get { return this.GetInt16(50); }
            set { this.Set(50, value); }
        }

        /// <summary>
        /// ProjectSeqNo
        /// </summary>
        public int ProjectsSeqNo
        {
            get { return this.GetInt32(51, 0); }
            set { this.Set(51, value); }
        }

        /// <summary>
        /// Subproject status number
        /// </summary>
        public short ProjectStatNo
        {
            get { return this.GetInt16(52); }
            set { this.Set(52, value); }
        }

        /// <summary>
        /// Sequence number
        /// </summary>
        public int ProjectSeqNo
        {
            get { return this.GetInt32(53, 0); }
            set { this.Set(53, value); }
        }

        /// <summary>
        /// Project name
        /// </summary>
        public string ProjectName
        {
            get { return Get(54); }
            set { Set(54, value); }
        }

        /// <summary>
        /// Closing text
        /// </summary>
        public string CoPe
        {
            get { return Get(71); }
            set { Set(71, value); }
        }

        /// <summary>
        /// Opening text
        /// </summary>
        public string OffText
        {
            get { return Get(72); }
            set { Set(72, value); }
        }

        /// <summary>
        /// Days valid
        /// </summary>
        public short Validdays
        {
            get { return this.GetInt16(80); }
            set { this.Set(80, value); }
        }

        public string Department
        {
            get { return Get(82); }
            set { Set(82, value); }
        }

        public string ProdGrp
        {
            get { return Get(83); }
            set { Set(83, value); }
        }

        /// <summary>
        /// Project
        /// </summary>
        public string Project
        {
            get { return Get(91); }
            set { Set(91, value); }
        }

        /// <summary>
        /// Free text 6
        /// </summary>
        public string FreeK6
        {
            get { return Get(94); }
            set { Set(94, value); }
        }

        /// <summary>
        /// Free text 7
        /// </summary>
        public string FreeK7
        {
            get { return Get(95); }
            set { Set(95, value); }
        }

        /// <summary>
        /// Free text 8
        /// </summary>
        public string FreeK8
        {
            get { return Get(96); }
            set { Set(96, value); }
        }

        /// <summary>
        /// Free text 9
        /// </summary>
        public string FreeK9
        {
            get { return Get(97); }
            set { Set(97, value); }
        }

        /// <summary>
        /// Free text 10
        /// </summary>
        public string FreeK10
        {
            get { return Get(98); }
            set { Set(98, value); }
        }

        /// <summary>
        /// Free Code 6
        /// </summary>
        public string FreeC6
        {
            get { return Get(101); }
            set { Set(101, value); }
        }

        /// <summary>
        /// Free Code 7
        /// </summary>
        public string FreeC7
        {
            get { return Get(102); }
            set { Set(102, value); }
        }

        /// <summary>
        /// Free Code 8
        /// </summary>
        public string FreeC8
        {
            get { return Get(103); }
            set { Set(103, value); }
        }

        /// <summary>
        /// Free Code 9
        /// </summary>
        public string FreeC9
        {
            get { return Get(104); }
            set { Set(104, value); }
        }

        /// <summary>
        /// Free Code 10
        /// </summary>
        public string FreeC10
        {
            get { return Get(105); }
            set { Set(105, value); }
        }

        /// <summary>
        /// FreeC11
        /// </summary>
        public string FreeC11
        {
            get { return Get(106); }
            set { Set(106, value); }
        }

        /// <summary>
        /// FreeC12
        /// </summary>
        public string FreeC12
        {
            get { return Get(107); }
            set { Set(107, value); }
        }

        /// <summary>
        /// FreeC13
        /// </summary>
        public string FreeC13
        {
            get { return Get(108); }
            set { Set(108, value); }
        }

        /// <summary>
        /// FreeC14
        /// </summary>
        public string FreeC14
        {
            get { return Get(109); }
            set { Set(109, value); }
        }

        /// <summary>
        /// FreeC15
        /// </summary>
        public string FreeC15
        {
            get { return Get(110); }
            set { Set(110, value); }
        }

        /// <summary>
        /// FreeC16
        /// </summary>
        public string FreeC16
        {
            get { return Get(111); }
            set { Set(111, value); }
        }

        /// <summary>
        /// FreeC17
        /// </summary>
        public string FreeC17
        {
            get { return Get(112); }
            set { Set(112, value); }
        }

        /// <summary>
        /// FreeC18
        /// </summary>
        public string FreeC18
        {
            get { return Get(113); }
            set { Set(113, value); }
        }

        /// <summary>
        /// FreeC19
        /// </summary>
        public string FreeC19
        {
            get { return Get(114); }
            set { Set(114, value); }
        }

        /// <summary>
        /// FreeC20
        /// </summary>
        public string FreeC20
        {
            get { return Get(115); }
            set { Set(115, value); }
        }

        /// <summary>
        /// Free Number 6
        /// </summary>
        public int FreeN6
        {
            get { return this.GetInt32(118, 0); }
            set { this.Set(118, value); }
        }

        /// <summary>
        /// FreeN7
        /// </summary>
        public int FreeN7
        {
            get { return this.GetInt32(119, 0); }
            set { this.Set(119, value); }
        }

        /// <summary>
        /// FreeN8
        /// </summary>
        public int FreeN8
        {
            get { return this.GetInt32(120, 0); }
            set { this.Set(120, value); }
        }

        /// <summary>
        /// FreeN9
        /// </summary>
        public int FreeN9
        {
            get { return this.GetInt32(121, 0); }
            set { this.Set(121, value); }
        }

        /// <summary>
        /// FreeN10
        /// </summary>
        public int FreeN10
        {
            get { return this.GetInt32(122, 0); }
            set { this.Set(122, value); }
        }

        /// <summary>
        /// FreeN11
        /// </summary>
        public int FreeN11
        {
            get { return this.GetInt32(123, 0); }
            set { this.Set(123, value); }
        }

        /// <summary>
        /// FreeN12
        /// </summary>
        public int FreeN12
        {
            get { return this.GetInt32(124, 0); }
            set { this.Set(124, value); }
        }

        /// <summary>
        /// FreeN13
        /// </summary>
        public int FreeN13
        {
            get { return this.GetInt32(125, 0); }
            set { this.Set(125, value); }
        }

        /// <summary>
        /// FreeN14
        /// </summary>
        public int FreeN14
        {
            get { return this.GetInt32(126, 0); }
            set { this.Set(126, value); }
        }

        /// <summary>
        /// FreeN15
        /// </summary>
        public int FreeN15
        {
            get { return this.GetInt32(127, 0); }
            set { this.Set(127, value); }
        }

        /// <summary>
        /// FreeN16
        /// </summary>
        public int FreeN16
        {
            get { return this.GetInt32(128, 0); }
            set { this.Set(128, value); }
        }

        /// <summary>
        /// FreeN17
        /// </summary>
        public int FreeN17
        {
            get { return this.GetInt32(129, 0); }
            set { this.Set(129, value); }
        }

        /// <summary>
        /// FreeN18
        /// </summary>
        public int FreeN18
        {
            get { return this.GetInt32(130, 0); }
            set { this.Set(130, value); }
        }

        /// <summary>
        /// FreeN19
        /// </summary>
        public int FreeN19
        {
            get { return this.GetInt32(131, 0); }
            set { this.Set(131, value); }
        }

        /// <summary>
        /// FreeN20
        /// </summary>
        public int FreeN20
        {
            get { return this.GetInt32(132, 0); }
            set { this.Set(132, value); }
        }

        /// <summary>
        /// Free Date 6
        /// </summary>
        public DateTime FreeD6
        {
            get { return this.GetDate(135); }
            set { this.Set(135, value); }
        }

        /// <summary>
        /// FreeD7
        /// </summary>
        public DateTime FreeD7
        {
            get { return this.GetDate(136); }
            set { this.Set(136, value); }
        }

        /// <summary>
        /// FreeD8
        /// </summary>
        public DateTime FreeD8
        {
            get { return this.GetDate(137); }
            set { this.Set(137, value); }
        }

        /// <summary>
        /// FreeD9
        /// </summary>
        public DateTime FreeD9
        {
            get { return this.GetDate(138); }
            set { this.Set(138, value); }
        }

        /// <summary>
        /// FreeD10
        /// </summary>
        public DateTime FreeD10
        {
            get { return this.GetDate(139); }
            set { this.Set(139, value); }
        }

        /// <summary>
        /// FreeD11
        /// </summary>
        public DateTime FreeD11
        {
            get { return this.GetDate(140); }
            set { this.Set(140, value); }
        }

        /// <summary>
        /// FreeD12
        /// </summary>
        public DateTime FreeD12
        {
            get { return this.GetDate(141); }
            set { this.Set(141, value); }
        }

        /// <summary>
        /// FreeD13
        /// </summary>
        public DateTime FreeD13
        {
            get { return this.GetDate(142); }
            set { this.Set(142, value); }
        }

        /// <summary>
        /// FreeD14
        /// </summary>
        public DateTime FreeD14
        {
            get { return this.GetDate(143); }
            set { this.Set(143, value); }
        }

        /// <summary>
        /// FreeD15
        /// </summary>
        public DateTime FreeD15
        {
            get { return this.GetDate(144); }
            set { this.Set(144, value); }
        }

        /// <summary>
        /// FreeD16
        /// </summary>
        public DateTime FreeD16
        {
            get { return this.GetDate(145); }
            set { this.Set(145, value); }
        }

        /// <summary>
        /// FreeD17
        /// </summary>
        public DateTime FreeD17
        {
            get { return this.GetDate(146); }
            set { this.Set(146, value); }
        }

        /// <summary>
        /// FreeD18
        /// </summary>
        public DateTime FreeD18
        {
            get { return this.GetDate(147); }
            set { this.Set(147, value); }
        }

        /// <summary>
        /// FreeD19
        /// </summary>
        public DateTime FreeD19
        {
            get { return this.GetDate(148); }
            set { this.Set(148, value); }
        }

        /// <summary>
        /// FreeD20
        /// </summary>
        public DateTime FreeD20
        {
            get { return this.GetDate(149); }
            set { this.Set(149, value); }
        }

        /// <summary>
        /// Number with 2 dec.
        /// </summary>
        public double FreeDec6
        {
            get { return this.GetDouble(152); }
            set { this.Set(152, value); }
        }

        /// <summary>
        /// Number with 2 dec.
        /// </summary>
        public double FreeDec7
        {
            get { return this.GetDouble(153); }
            set { this.Set(153, value); }
        }

        /// <summary>
        /// Number with 2 dec.
        /// </summary>
        public double FreeDec8
        {
            get { return this.GetDouble(154); }
            set { this.Set(154, value); }
        }

        /// <summary>
        /// Number with 2 dec.
        /// </summary>
        public double FreeDec9
        {
            get { return this.GetDouble(155); }
            set { this.Set(155, value); }
        }

        /// <summary>
        /// Number with 2 dec.
        /// </summary>
        public double FreeDec10
        {
            get { return this.GetDouble(156); }
            set { this.Set(156, value); }
        }

        /// <summary>
        /// Free Percent 6
        /// </summary>
        public double FreeP6
        {
            get { return this.GetPercent(159, 0D); }
            set { this.Set(159, value); }
        }

        /// <summary>
        /// Free Percent 7
        /// </summary>
        public double FreeP7
        {
            get { return this.GetPercent(160, 0D); }
            set { this.Set(160, value); }
        }

        /// <summary>
        /// Free Percent 8
        /// </summary>
        public double FreeP8
        {
            get { return this.GetPercent(161, 0D); }
            set { this.Set(161, value); }
        }

        /// <summary>
        /// Free Head 1
        /// </summary>
        public string FreeCHead1
        {
            get { return Get(162); }
            set { Set(162, value); }
        }

        /// <summary>
        /// Free Head 2
        /// </summary>
        public string FreeCHead2
        {
            get { return Get(163); }
            set { Set(163, value); }
        }

        /// <summary>
        /// Free Head 3
        /// </summary>
        public string FreeCHead3
        {
            get { return Get(164); }
            set { Set(164, value); }
        }

        /// <summary>
        /// VAT
        /// </summary>
        public double VATabs
        {
            get { return this.GetDouble(166); }
            set { this.Set(166, value); }
        }

        /// <summary>
        /// Offer value in VAT
        /// </summary>
        public double OffValueinclVAT
        {
            get { return this.GetDouble(167); }
            set { this.Set(167, value); }
        }

        /// <summary>
        /// Offer value (in VAT)
        /// </summary>
        public string PR2VOffValue
        {
            get { return Get(168); }
            set { Set(168, value); }
        }

        /// <summary>
        /// Discount
        /// </summary>
        public string PR2VDiscount
        {
            get { return Get(169); }
            set { Set(169, value); }
        }

        /// <summary>
        /// Gross total
        /// </summary>
        public string PR2VGrossTotal
        {
            get { return Get(171); }
            set { Set(171, value); }
        }

        /// <summary>
        /// Net total
        /// </summary>
        public string PR2VNetTotal
        {
            get { return Get(172); }
            set { Set(172, value); }
        }

        /// <summary>
        /// Optional total
        /// </summary>
        public string PR2VOptTotal
        {
            get { return Get(173); }
            set { Set(173, value); }
        }

        /// <summary>
        /// Offer value (in VAT)
        /// </summary>
        public string PR2VOffVinclVAT
        {
            get { return Get(174); }
            set { Set(174, value); }
        }

        /// <summary>
        /// Delivery Justified
        /// </summary>
        public bool PartialDeliv
        {
            get { return this.GetBoolean(181); }
            set { this.Set(181, value); }
        }

        /// <summary>
        /// SalesRepGrpID
        /// </summary>
        public int SalesRepGrpID
        {
            get { return this.GetInt32(188, 0); }
            set { this.Set(188, value); }
        }

        /// <summary>
        /// Sales Employee Id
        /// </summary>
        public string SalesRep
        {
            get { return Get(190); }
            set { Set(190, value); }
        }

        /// <summary>
        /// Sales Group
        /// </summary>
        public string SalesRepGrp
        {
            get { return Get(192); }
            set { Set(192, value); }
        }

        /// <summary>
        /// Service Status
        /// </summary>
        public string ServiceStatus
        {
            get { return Get(198); }
            set { Set(198, value); }
        }

        /// <summary>
        /// Start Date
        /// </summary>
        public DateTime StartDate
        {
            get { return this.GetDate(199); }
            set { this.Set(199, value); }
        }

        /// <summary>
        /// Start Time
        /// </summary>
        public TimeSpan StartTime
        {
            get { return this.GetTime(200); }
            set { this.Set(200, value); }
        }

        /// <summary>
        /// Due Date
        /// </summary>
        public DateTime DueDate
        {
            get { return this.GetDate(201); }
            set { this.Set(201, value); }
        }

        /// <summary>
        /// Due Time
        /// </summary>
        public TimeSpan DueTime
        {
            get { return this.GetTime(202); }
            set { this.Set(202, value); }
        }

        /// <summary>
        /// Completion Date
        /// </summary>
        public DateTime CompletionDate
        {
            get { return this.GetDate(203); }
            set { this.Set(203, value); }
        }

        /// <summary>
        /// Completion Time
        /// </summary>
        public TimeSpan CompletionTime
        {
            get { return this.GetTime(204); }
            set { this.Set(204, value); }
        }

        /// <summary>
        /// Problem Description
        /// </summary>
        public string ProblemDescription
        {
            get { return Get(205); }
            set { Set(205, value); }
        }

        /// <summary>
        /// Cause
        /// </summary>
        public string Reason
        {
            get { return Get(206); }
            set { Set(206, value); }
        }

        /// <summary>
        /// Resolution
        /// </summary>
        public string Resolution
        {
            get { return Get(207); }
            set { Set(207, value); }
        }

        /// <summary>
        /// CreatedByID
        /// </summary>
        public int CreatedByID
        {
            get { return this.GetInt32(208, 0); }
            set { this.Set(208, value); }
        }

        /// <summary>
        /// CreatedBy
        /// </summary>
        public string CreatedBy
        {
            get { return Get(209); }
            set { Set(209, value); }
        }

        /// <summary>
        /// CreatedByGrpID
        /// </summary>
        public int CreatedByGrpID
        {
            get { return this.GetInt32(210, 0); }
            set { this.Set(210, value); }
        }

        /// <summary>
        /// CreatedByGrp
        /// </summary>
        public string CreatedByGrp
        {
            get { return Get(211); }
            set { Set(211, value); }
        }

        /// <summary>
        /// CompletedByID
        /// </summary>
        public int CompletedByID
        {
            get { return this.GetInt32(212, 0); }
            set { this.Set(212, value); }
        }

        /// <summary>
        /// CompletedBy
        /// </summary>
        public string CompletedBy
        {
            get { return Get(213); }
            set { Set(213, value); }
        }

        /// <summary>
        /// CompletedByGrpID
        /// </summary>
        public int CompletedByGrpID
        {
            get { return this.GetInt32(214, 0); }
            set { this.Set(214, value); }
        }

        /// <summary>
        /// CompletedByGrp
        /// </summary>
        public string CompletedByGrp
        {
            get { return Get(215); }
            set { Set(215, value); }
        }

        /// <summary>
        /// Service Contract Status Number
        /// </summary>
        public short ServiceContractStatNo
        {
            get { return this.GetInt16(216); }
            set { this.Set(216, value); }
        }

        /// <summary>
        /// ServiceContract Seq Number
        /// </summary>
        public int ServiceContractSeqNo
        {
            get { return this.GetInt32(217, 0); }
            set { this.Set(217, value); }
        }

        /// <summary>
        /// Service Contract
        /// </summary>
        public string ServiceContract
        {
            get { return Get(218); }
            set { Set(218, value); }
        }

        /// <summary>
        /// SC-ContractType
        /// </summary>
        [BusinessObjectField("SC-ContractType")]
        public string SCContractType
        {
            get { return Get(219); }
            set { Set(219, value); }
        }

        /// <summary>
        /// SC-Duration
        /// </summary>
        [BusinessObjectField("SC-Duration")]
        public int SCDuration
        {
            get { return this.GetInt32(220, 0); }
            set { this.Set(220, value); }
        }

        /// <summary>
        /// SC-DurationUnit
        /// </summary>
        [BusinessObjectField("SC-DurationUnit")]
        public string SCDurationUnit
        {
            get { return Get(221); }
            set { Set(221, value); }
        }

        /// <summary>
        /// SC-BeginDate
        /// </summary>
        [BusinessObjectField("SC-BeginDate")]
        public DateTime SCBeginDate
        {
            get { return this.GetDate(222); }
            set { this.Set(222, value); }
        }

        /// <summary>
        /// SC-EndDate
        /// </summary>
        [BusinessObjectField("SC-EndDate")]
        public DateTime SCEndDate
        {
            get { return this.GetDate(223); }
            set { this.Set(223, value); }
        }

        /// <summary>
        /// SC-BeginPaymentDate
        /// </summary>
        [BusinessObjectField("SC-BeginPaymentDate")]
        public DateTime SCBeginPaymentDate
        {
            get { return this.GetDate(224); }
            set { this.Set(224, value); }
        }

        /// <summary>
        /// SC-BillingCycle
        /// </summary>
        [BusinessObjectField("SC-BillingCycle")]
        public int SCBillingCycle
        {
            get { return this.GetInt32(225, 0); }
            set { this.Set(225, value); }
        }

        /// <summary>
        /// SC-BillingUnit
        /// </summary>
        [BusinessObjectField("SC-BillingUnit")]
        public string SCBillingUnit
        {
            get { return Get(226); }
            set { Set(226, value); }
        }

        /// <summary>
        /// SC-BaseAmount
        /// </summary>
        [BusinessObjectField("SC-BaseAmount")]
        public double SCBaseAmount
        {
            get { return this.GetDouble(227); }
            set { this.Set(227, value); }
        }

        /// <summary>
        /// SC-PercentageRate
        /// </summary>
        [BusinessObjectField("SC-PercentageRate")]
        public double SCPercentageRate
        {
            get { return this.GetPercent(228, 0D); }
            set { this.Set(228, value); }
        }

        /// <summary>
        /// SC-ServiceAmount
        /// </summary>
        [BusinessObjectField("SC-ServiceAmount")]
        public double SCServiceAmount
        {
            get { return this.GetDouble(229); }
            set { this.Set(229, value); }
        }

        /// <summary>
        /// SC-ServiceFlatCharge
        /// </summary>
        [BusinessObjectField("SC-ServiceFlatCharge")]
        public double SCServiceFlatCharge
        {
            get { return this.GetDouble(230); }
            set { this.Set(230, value); }
        }

        /// <summary>
        /// SC-ProactiveCycle
        /// </summary>
        [BusinessObjectField("SC-ProactiveCycle")]
        public int SCProactiveCycle
        {
            get { return this.GetInt32(231, 0); }
            set { this.Set(231, value); }
        }

        /// <summary>
        /// SC-ProactiveUnit
        /// </summary>
        [BusinessObjectField("SC-ProactiveUnit")]
        public string SCProactiveUnit
        {
            get { return Get(232); }
            set { Set(232, value); }
        }

        /// <summary>
        /// SC-ResponseTimeSLA
        /// </summary>
        [BusinessObjectField("SC-ResponseTimeSLA")]
        public int SCResponseTimeSLA
        {
            get { return this.GetInt32(233, 0); }
            set { this.Set(233, value); }
        }

        /// <summary>
        /// SC-ResponseTimeUnit
        /// </summary>
        [BusinessObjectField("SC-ResponseTimeUnit")]
        public string SCResponseTimeUnit
        {
            get { return Get(234); }
            set { Set(234, value); }
        }

        /// <summary>
        /// SC-LastAppointment
        /// </summary>
        [BusinessObjectField("SC-LastAppointment")]
        public DateTime SCLastAppointment
        {
            get { return this.GetDate(235); }
            set { this.Set(235, value); }
        }

        /// <summary>
        /// SC-NextAppointment
        /// </summary>
        [BusinessObjectField("SC-NextAppointment")]
        public DateTime SCNextAppointment
        {
            get { return this.GetDate(236); }
            set { this.Set(236, value); }
        }

        /// <summary>
        /// SC-Text
        /// </summary>
        [BusinessObjectField("SC-Text")]
        public string SCText
        {
            get { return Get(237); }
            set { Set(237, value); }
        }

        /// <summary>
        /// SC-Comment
        /// </summary>
        [BusinessObjectField("SC-Comment")]
        public string SCComment
        {
            get { return Get(238); }
            set { Set(238, value); }
        }

        /// <summary>
        /// SC-BaseAmount2C
        /// </summary>
        [BusinessObjectField("SC-BaseAmount2C")]
        public string SCBaseAmount2C
        {
            get { return Get(239); }
            set { Set(239, value); }
        }

        /// <summary>
        /// SC-ServiceAmount2C
        /// </summary>
        [BusinessObjectField("SC-ServiceAmount2C")]
        public string SCServiceAmount2C
        {
            get { return Get(240); }
            set { Set(240, value); }
        }

        /// <summary>
        /// SC-ServiceFlatCharge2C
        /// </summary>
        [BusinessObjectField("SC-ServiceFlatCharge2C")]
        public string SCServiceFlatCharge2C
        {
            get { return Get(241); }
            set { Set(241, value); }
        }

        /// <summary>
        /// SC-ContractNo
        /// </summary>
        [BusinessObjectField("SC-ContractNo")]
        public string SCContractNo
        {
            get { return Get(242); }
            set { Set(242, value); }
        }

        /// <summary>
        /// Accounting area
        /// </summary>
        public string AccountingArea
        {
            get { return Get(245); }
            set { Set(245, value); }
        }

        /// <summary>
        /// No Discount on Prices
        /// </summary>
        public bool NoPriceDiscount
        {
            get { return this.GetBoolean(247); }
            set { this.Set(247, value); }
        }

        /// <summary>
        /// No Calculation on Position Level
        /// </summary>
        public bool NoPosCalculation
        {
            get { return this.GetBoolean(248); }
            set { this.Set(248, value); }
        }
    }
}

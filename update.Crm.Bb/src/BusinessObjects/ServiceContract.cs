using update.Crm.Extensions;

namespace update.Crm.Bb.BusinessObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("WR", Vertical = update.Lib.Contracts.VerticalType.CustomerService)]
    public class ServiceContract : update.Crm.BusinessObjects.BusinessObjectBase
    {
        public ServiceContract() : 
                base(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("WR"))
        {
        }
        
        public ServiceContract(update.Lib.Contracts.Services.IServiceLocator services) : 
                this(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "WR"))
        {
        }
        
        public ServiceContract(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : 
                this(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "WR"), recordId)
        {
        }
        
        public ServiceContract(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : 
                base(infoArea, defaultsName)
        {
        }
        
        public ServiceContract(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : 
                base(infoArea, recordId)
        {
        }
        
        public ServiceContract(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : 
                base(bo)
        {
        }
        
        /// <summary>
        /// Creates an instance of the same InfoArea as the business object's.
        /// </summary>
        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new ServiceContract(this.InfoArea);
        }
        
        /// <summary>
        /// Company group
        /// </summary>
        public short CoGrp
        {
            get
            {
                return this.GetInt16(0);
            }
            set
            {
                this.Set(0, value);
            }
        }
        
        /// <summary>
        /// Company number
        /// </summary>
        public int CoNo
        {
            get
            {
                return this.GetInt32(1);
            }
            set
            {
                this.Set(1, value);
            }
        }
        
        /// <summary>
        /// Business partner group
        /// </summary>
        public short PeGrp
        {
            get
            {
                return this.GetInt16(2);
            }
            set
            {
                this.Set(2, value);
            }
        }
        
        /// <summary>
        /// Business partner number
        /// </summary>
        public int PeNo
        {
            get
            {
                return this.GetInt32(3);
            }
            set
            {
                this.Set(3, value);
            }
        }
        
        /// <summary>
        /// Status number
        /// </summary>
        public short StatNo
        {
            get
            {
                return this.GetInt16(4);
            }
            set
            {
                this.Set(4, value);
            }
        }
        
        /// <summary>
        /// Serial number
        /// </summary>
        public int SeqNo
        {
            get
            {
                return this.GetInt32(5);
            }
            set
            {
                this.Set(5, value);
            }
        }
        
        /// <summary>
        /// Contract number
        /// </summary>
        public string ContractNo
        {
            get
            {
                return this.Get(6);
            }
            set
            {
                this.Set(6, value);
            }
        }
        
        /// <summary>
        /// Offer status number
        /// </summary>
        public short OfferStatNo
        {
            get
            {
                return this.GetInt16(7);
            }
            set
            {
                this.Set(7, value);
            }
        }
        
        /// <summary>
        /// Offer serial number
        /// </summary>
        public int OfferSeqNo
        {
            get
            {
                return this.GetInt32(8);
            }
            set
            {
                this.Set(8, value);
            }
        }
        
        /// <summary>
        /// Offer number
        /// </summary>
        public string CustomerOfferNo
        {
            get
            {
                return this.Get(9);
            }
            set
            {
                this.Set(9, value);
            }
        }
        
        /// <summary>
        /// Contract type
        /// </summary>
        public string ContractType
        {
            get
            {
                return this.Get(10);
            }
            set
            {
                this.Set(10, value);
            }
        }
        
        /// <summary>
        /// Coverage period
        /// </summary>
        public int Duration
        {
            get
            {
                return this.GetInt32(11);
            }
            set
            {
                this.Set(11, value);
            }
        }
        
        /// <summary>
        /// Period unit
        /// </summary>
        public string DurationUnit
        {
            get
            {
                return this.Get(12);
            }
            set
            {
                this.Set(12, value);
            }
        }
        
        /// <summary>
        /// Coverage begins
        /// </summary>
        public System.DateTime BeginDate
        {
            get
            {
                return this.GetDate(13);
            }
            set
            {
                this.Set(13, value);
            }
        }
        
        /// <summary>
        /// Expiration date
        /// </summary>
        public System.DateTime EndDate
        {
            get
            {
                return this.GetDate(14);
            }
            set
            {
                this.Set(14, value);
            }
        }
        
        /// <summary>
        /// Start date of payment
        /// </summary>
        public System.DateTime BeginPaymentDate
        {
            get
            {
                return this.GetDate(15);
            }
            set
            {
                this.Set(15, value);
            }
        }
        
        /// <summary>
        /// Billing interval
        /// </summary>
        public int BillingCycle
        {
            get
            {
                return this.GetInt32(16);
            }
            set
            {
                this.Set(16, value);
            }
        }
        
        /// <summary>
        /// Billing unit
        /// </summary>
        public string BillingUnit
        {
            get
            {
                return this.Get(17);
            }
            set
            {
                this.Set(17, value);
            }
        }
        
        /// <summary>
        /// Contract basic amount
        /// </summary>
        public double BaseAmount
        {
            get
            {
                return this.GetDouble(18);
            }
            set
            {
                this.Set(18, value);
            }
        }
        
        /// <summary>
        /// Percentage rate (contract fee)
        /// </summary>
        public double PercentageRate
        {
            get
            {
                return this.GetPercent(19, 0);
            }
            set
            {
                this.Set(19, value);
            }
        }
        
        /// <summary>
        /// Service amount
        /// </summary>
        public double ServiceAmount
        {
            get
            {
                return this.GetDouble(20);
            }
            set
            {
                this.Set(20, value);
            }
        }
        
        /// <summary>
        /// Service flat charge
        /// </summary>
        public double ServiceFlatCharge
        {
            get
            {
                return this.GetDouble(21);
            }
            set
            {
                this.Set(21, value);
            }
        }
        
        /// <summary>
        /// Inspection interval
        /// </summary>
        public int ProactiveCycle
        {
            get
            {
                return this.GetInt32(22);
            }
            set
            {
                this.Set(22, value);
            }
        }
        
        /// <summary>
        /// Inspection time unit
        /// </summary>
        public string ProactiveUnit
        {
            get
            {
                return this.Get(23);
            }
            set
            {
                this.Set(23, value);
            }
        }
        
        /// <summary>
        /// Reaction time
        /// </summary>
        public int ResponseTimeSLA
        {
            get
            {
                return this.GetInt32(24);
            }
            set
            {
                this.Set(24, value);
            }
        }
        
        /// <summary>
        /// Repair time unit
        /// </summary>
        public string ResponseTimeUnit
        {
            get
            {
                return this.Get(25);
            }
            set
            {
                this.Set(25, value);
            }
        }
        
        /// <summary>
        /// Last appointment
        /// </summary>
        public System.DateTime LastAppointment
        {
            get
            {
                return this.GetDate(26);
            }
            set
            {
                this.Set(26, value);
            }
        }
        
        /// <summary>
        /// Next appointment
        /// </summary>
        public System.DateTime NextAppointment
        {
            get
            {
                return this.GetDate(27);
            }
            set
            {
                this.Set(27, value);
            }
        }
        
        /// <summary>
        /// Gross total (sum)
        /// </summary>
        public double GrossTotal
        {
            get
            {
                return this.GetDouble(28);
            }
            set
            {
                this.Set(28, value);
            }
        }
        
        /// <summary>
        /// Net total
        /// </summary>
        public double NetTotal
        {
            get
            {
                return this.GetDouble(29);
            }
            set
            {
                this.Set(29, value);
            }
        }
        
        /// <summary>
        /// Contract amount
        /// </summary>
        public double ContractAmount
        {
            get
            {
                return this.GetDouble(30);
            }
            set
            {
                this.Set(30, value);
            }
        }
        
        /// <summary>
        /// Purchase price
        /// </summary>
        public double PurchasePrice
        {
            get
            {
                return this.GetDouble(31);
            }
            set
            {
                this.Set(31, value);
            }
        }
        
        /// <summary>
        /// Discount rate
        /// </summary>
        public double DiscountP
        {
            get
            {
                return this.GetPercent(32, 0);
            }
            set
            {
                this.Set(32, value);
            }
        }
        
        /// <summary>
        /// Discount amount
        /// </summary>
        public double Discount
        {
            get
            {
                return this.GetDouble(33);
            }
            set
            {
                this.Set(33, value);
            }
        }
        
        /// <summary>
        /// Margin rate
        /// </summary>
        public double MarginP
        {
            get
            {
                return this.GetPercent(34, 0);
            }
            set
            {
                this.Set(34, value);
            }
        }
        
        /// <summary>
        /// Margin
        /// </summary>
        public double Margin
        {
            get
            {
                return this.GetDouble(35);
            }
            set
            {
                this.Set(35, value);
            }
        }
        
        /// <summary>
        /// Value added tax amount
        /// </summary>
        public double VATabs
        {
            get
            {
                return this.GetDouble(36);
            }
            set
            {
                this.Set(36, value);
            }
        }
        
        /// <summary>
        /// Total amount
        /// </summary>
        public double TotalAmount
        {
            get
            {
                return this.GetDouble(37);
            }
            set
            {
                this.Set(37, value);
            }
        }
        
        /// <summary>
        /// Responsible person ID
        /// </summary>
        public int RepID
        {
            get
            {
                return this.GetInt32(38);
            }
            set
            {
                this.Set(38, value);
            }
        }
        
        /// <summary>
        /// Work/sales group manager ID
        /// </summary>
        public int RepGrpID
        {
            get
            {
                return this.GetInt32(39);
            }
            set
            {
                this.Set(39, value);
            }
        }
        
        /// <summary>
        /// Responsible person ID #2
        /// </summary>
        public int RepID2
        {
            get
            {
                return this.GetInt32(40);
            }
            set
            {
                this.Set(40, value);
            }
        }
        
        /// <summary>
        /// Work/sales group manager ID #2
        /// </summary>
        public int RepGrpID2
        {
            get
            {
                return this.GetInt32(41);
            }
            set
            {
                this.Set(41, value);
            }
        }
        
        /// <summary>
        /// Effective date
        /// </summary>
        public System.DateTime SignDate
        {
            get
            {
                return this.GetDate(42);
            }
            set
            {
                this.Set(42, value);
            }
        }
        
        /// <summary>
        /// Correspondence language
        /// </summary>
        public string Language
        {
            get
            {
                return this.Get(43);
            }
            set
            {
                this.Set(43, value);
            }
        }
        
        /// <summary>
        /// Currency
        /// </summary>
        public string Currency
        {
            get
            {
                return this.Get(4005);
            }
            set
            {
                this.Set(4005, value);
            }
        }
        
        /// <summary>
        /// Activity
        /// </summary>
        public string Activity
        {
            get
            {
                return this.Get(45);
            }
            set
            {
                this.Set(45, value);
            }
        }
        
        /// <summary>
        /// No.
        /// </summary>
        public string ActivityNo
        {
            get
            {
                return this.Get(46);
            }
            set
            {
                this.Set(46, value);
            }
        }
        
        /// <summary>
        /// Price list
        /// </summary>
        public string PriceList
        {
            get
            {
                return this.Get(47);
            }
            set
            {
                this.Set(47, value);
            }
        }
        
        /// <summary>
        /// Shipping condition #1
        /// </summary>
        public string DelivCond1
        {
            get
            {
                return this.Get(48);
            }
            set
            {
                this.Set(48, value);
            }
        }
        
        /// <summary>
        /// Shipping condition #2
        /// </summary>
        public string DelivCond2
        {
            get
            {
                return this.Get(49);
            }
            set
            {
                this.Set(49, value);
            }
        }
        
        /// <summary>
        /// Payment terms
        /// </summary>
        public string PaymentCondition
        {
            get
            {
                return this.Get(50);
            }
            set
            {
                this.Set(50, value);
            }
        }
        
        /// <summary>
        /// Object status number
        /// </summary>
        public short PropertyStatNo
        {
            get
            {
                return this.GetInt16(51);
            }
            set
            {
                this.Set(51, value);
            }
        }
        
        /// <summary>
        /// Object serial number
        /// </summary>
        public int PropertySeqNo
        {
            get
            {
                return this.GetInt32(52);
            }
            set
            {
                this.Set(52, value);
            }
        }
        
        /// <summary>
        /// Project status number
        /// </summary>
        public short ProjectStatNo
        {
            get
            {
                return this.GetInt16(53);
            }
            set
            {
                this.Set(53, value);
            }
        }
        
        /// <summary>
        /// Project serial number
        /// </summary>
        public int ProjectSeqNo
        {
            get
            {
                return this.GetInt32(54);
            }
            set
            {
                this.Set(54, value);
            }
        }
        
        /// <summary>
        /// Dispensing status number
        /// </summary>
        public short OpportunityStatNo
        {
            get
            {
                return this.GetInt16(55);
            }
            set
            {
                this.Set(55, value);
            }
        }
        
        /// <summary>
        /// Dispensing serial number
        /// </summary>
        public int OpportunitySeqNo
        {
            get
            {
                return this.GetInt32(56);
            }
            set
            {
                this.Set(56, value);
            }
        }
        
        /// <summary>
        /// Work/Sales unit
        /// </summary>
        public string Department
        {
            get
            {
                return this.Get(57);
            }
            set
            {
                this.Set(57, value);
            }
        }
        
        /// <summary>
        /// Product group
        /// </summary>
        public string ProductGroup
        {
            get
            {
                return this.Get(58);
            }
            set
            {
                this.Set(58, value);
            }
        }
        
        /// <summary>
        /// Product
        /// </summary>
        public string Product
        {
            get
            {
                return this.Get(59);
            }
            set
            {
                this.Set(59, value);
            }
        }
        
        /// <summary>
        /// External key
        /// </summary>
        public string HeadExtKey
        {
            get
            {
                return this.Get(60);
            }
            set
            {
                this.Set(60, value);
            }
        }
        
        /// <summary>
        /// Sales organization
        /// </summary>
        public string SalesOrg
        {
            get
            {
                return this.Get(61);
            }
            set
            {
                this.Set(61, value);
            }
        }
        
        /// <summary>
        /// Sales channel
        /// </summary>
        public string SalesChannel
        {
            get
            {
                return this.Get(62);
            }
            set
            {
                this.Set(62, value);
            }
        }
        
        /// <summary>
        /// Branch
        /// </summary>
        public string Branch
        {
            get
            {
                return this.Get(63);
            }
            set
            {
                this.Set(63, value);
            }
        }
        
        /// <summary>
        /// Allow partially delivery?
        /// </summary>
        public bool PartialDelivery
        {
            get
            {
                return this.GetBoolean(64);
            }
            set
            {
                this.Set(64, value);
            }
        }
        
        /// <summary>
        /// Shipping condition
        /// </summary>
        public string DispatchCondition
        {
            get
            {
                return this.Get(65);
            }
            set
            {
                this.Set(65, value);
            }
        }
        
        /// <summary>
        /// Comparison status
        /// </summary>
        public string MatchupStatus
        {
            get
            {
                return this.Get(66);
            }
            set
            {
                this.Set(66, value);
            }
        }
        
        /// <summary>
        /// Comparison date
        /// </summary>
        public System.DateTime MatchupDate
        {
            get
            {
                return this.GetDate(67);
            }
            set
            {
                this.Set(67, value);
            }
        }
        
        /// <summary>
        /// Comparison time
        /// </summary>
        public System.TimeSpan MatchupTime
        {
            get
            {
                return this.GetTime(68);
            }
            set
            {
                this.Set(68, value);
            }
        }
        
        /// <summary>
        /// Comparator
        /// </summary>
        public string MatchupMode
        {
            get
            {
                return this.Get(69);
            }
            set
            {
                this.Set(69, value);
            }
        }
        
        /// <summary>
        /// Description
        /// </summary>
        public string Text
        {
            get
            {
                return this.Get(70);
            }
            set
            {
                this.Set(70, value);
            }
        }
        
        /// <summary>
        /// Reference text (comment)
        /// </summary>
        public string Comment
        {
            get
            {
                return this.Get(71);
            }
            set
            {
                this.Set(71, value);
            }
        }
        
        /// <summary>
        /// Tenant ID
        /// </summary>
        public int TenantNo
        {
            get
            {
                return this.GetInt32(4003);
            }
            set
            {
                this.Set(4003, value);
            }
        }
        
        /// <summary>
        /// Company group #2
        /// </summary>
        public short CoGrp2
        {
            get
            {
                return this.GetInt16(73);
            }
            set
            {
                this.Set(73, value);
            }
        }
        
        /// <summary>
        /// Adversary Company Number #2
        /// </summary>
        public int CoNo2
        {
            get
            {
                return this.GetInt32(74);
            }
            set
            {
                this.Set(74, value);
            }
        }
        
        /// <summary>
        /// Business partner group #2
        /// </summary>
        public short PeGrp2
        {
            get
            {
                return this.GetInt16(75);
            }
            set
            {
                this.Set(75, value);
            }
        }
        
        /// <summary>
        /// Business partner number #2
        /// </summary>
        public int PeNo2
        {
            get
            {
                return this.GetInt32(76);
            }
            set
            {
                this.Set(76, value);
            }
        }
        
        /// <summary>
        /// Company #2
        /// </summary>
        public string Company2
        {
            get
            {
                return this.Get(77);
            }
            set
            {
                this.Set(77, value);
            }
        }
        
        /// <summary>
        /// Person #2
        /// </summary>
        public string Person2
        {
            get
            {
                return this.Get(78);
            }
            set
            {
                this.Set(78, value);
            }
        }
        
        /// <summary>
        /// Company
        /// </summary>
        public string Company
        {
            get
            {
                return this.Get(79);
            }
            set
            {
                this.Set(79, value);
            }
        }
        
        /// <summary>
        /// Person name
        /// </summary>
        public string Person
        {
            get
            {
                return this.Get(80);
            }
            set
            {
                this.Set(80, value);
            }
        }
        
        /// <summary>
        /// Offer
        /// </summary>
        public string Offer
        {
            get
            {
                return this.Get(81);
            }
            set
            {
                this.Set(81, value);
            }
        }
        
        /// <summary>
        /// Object no.
        /// </summary>
        public string Property
        {
            get
            {
                return this.Get(82);
            }
            set
            {
                this.Set(82, value);
            }
        }
        
        /// <summary>
        /// Project group
        /// </summary>
        public string Project
        {
            get
            {
                return this.Get(83);
            }
            set
            {
                this.Set(83, value);
            }
        }
        
        /// <summary>
        /// Dispensing
        /// </summary>
        public string Opportunity
        {
            get
            {
                return this.Get(84);
            }
            set
            {
                this.Set(84, value);
            }
        }
        
        /// <summary>
        /// Person responsible #1
        /// </summary>
        public string Rep
        {
            get
            {
                return this.Get(85);
            }
            set
            {
                this.Set(85, value);
            }
        }
        
        /// <summary>
        /// Work/Sales unit
        /// </summary>
        public string RepGrp
        {
            get
            {
                return this.Get(86);
            }
            set
            {
                this.Set(86, value);
            }
        }
        
        /// <summary>
        /// Person responsible #2
        /// </summary>
        public string Rep2
        {
            get
            {
                return this.Get(87);
            }
            set
            {
                this.Set(87, value);
            }
        }
        
        /// <summary>
        /// Work/Sales unit #2
        /// </summary>
        public string RepGrp2
        {
            get
            {
                return this.Get(88);
            }
            set
            {
                this.Set(88, value);
            }
        }
        
        /// <summary>
        /// Contract basic amount
        /// </summary>
        public string BaseAmount2C
        {
            get
            {
                return this.Get(89);
            }
            set
            {
                this.Set(89, value);
            }
        }
        
        /// <summary>
        /// Service amount
        /// </summary>
        public string ServiceAmount2C
        {
            get
            {
                return this.Get(90);
            }
            set
            {
                this.Set(90, value);
            }
        }
        
        /// <summary>
        /// Service flat charge
        /// </summary>
        public string ServiceFlatCharge2C
        {
            get
            {
                return this.Get(91);
            }
            set
            {
                this.Set(91, value);
            }
        }
        
        /// <summary>
        /// Gross total (sum)
        /// </summary>
        public string GrossTotal2C
        {
            get
            {
                return this.Get(92);
            }
            set
            {
                this.Set(92, value);
            }
        }
        
        /// <summary>
        /// Net total
        /// </summary>
        public string NetTotal2C
        {
            get
            {
                return this.Get(93);
            }
            set
            {
                this.Set(93, value);
            }
        }
        
        /// <summary>
        /// Contract amount
        /// </summary>
        public string ContractAmount2C
        {
            get
            {
                return this.Get(94);
            }
            set
            {
                this.Set(94, value);
            }
        }
        
        /// <summary>
        /// Discount amount
        /// </summary>
        public string Discount2C
        {
            get
            {
                return this.Get(95);
            }
            set
            {
                this.Set(95, value);
            }
        }
        
        /// <summary>
        /// Total amount
        /// </summary>
        public string TotalAmount2C
        {
            get
            {
                return this.Get(96);
            }
            set
            {
                this.Set(96, value);
            }
        }
        
        /// <summary>
        /// Created
        /// </summary>
        public System.DateTime New
        {
            get
            {
                return this.GetDate(4010);
            }
            set
            {
                this.Set(4010, value);
            }
        }
        
        /// <summary>
        /// Modified
        /// </summary>
        public System.DateTime Upd
        {
            get
            {
                return this.GetDate(4011);
            }
            set
            {
                this.Set(4011, value);
            }
        }
        
        /// <summary>
        /// Deletion
        /// </summary>
        public bool DelCd
        {
            get
            {
                return this.GetBoolean(4013);
            }
            set
            {
                this.Set(4013, value);
            }
        }
        
        /// <summary>
        /// Assignment number
        /// </summary>
        public short Astnr
        {
            get
            {
                return this.GetInt16(4012);
            }
            set
            {
                this.Set(4012, value);
            }
        }
        
        /// <summary>
        /// Transfer
        /// </summary>
        public bool CmCd
        {
            get
            {
                return this.GetBoolean(4014);
            }
            set
            {
                this.Set(4014, value);
            }
        }
        
        /// <summary>
        /// Company group #3
        /// </summary>
        public short CoGrp3
        {
            get
            {
                return this.GetInt16(102);
            }
            set
            {
                this.Set(102, value);
            }
        }
        
        /// <summary>
        /// Company no #3
        /// </summary>
        public int CoNo3
        {
            get
            {
                return this.GetInt32(103);
            }
            set
            {
                this.Set(103, value);
            }
        }
        
        /// <summary>
        /// Business partner group #3
        /// </summary>
        public short PeGrp3
        {
            get
            {
                return this.GetInt16(104);
            }
            set
            {
                this.Set(104, value);
            }
        }
        
        /// <summary>
        /// Business partner no #3
        /// </summary>
        public int PeNo3
        {
            get
            {
                return this.GetInt32(105);
            }
            set
            {
                this.Set(105, value);
            }
        }
        
        /// <summary>
        /// Company #3
        /// </summary>
        public string Company3
        {
            get
            {
                return this.Get(106);
            }
            set
            {
                this.Set(106, value);
            }
        }
        
        /// <summary>
        /// Person #3
        /// </summary>
        public string Person3
        {
            get
            {
                return this.Get(107);
            }
            set
            {
                this.Set(107, value);
            }
        }
        
        /// <summary>
        /// Inactive
        /// </summary>
        public bool Inactive
        {
            get
            {
                return this.GetBoolean(108);
            }
            set
            {
                this.Set(108, value);
            }
        }
        
        /// <summary>
        /// Created time
        /// </summary>
        public System.TimeSpan NewTime
        {
            get
            {
                return this.GetTime(4015);
            }
            set
            {
                this.Set(4015, value);
            }
        }
        
        /// <summary>
        /// Last modified time
        /// </summary>
        public System.TimeSpan UpdTime
        {
            get
            {
                return this.GetTime(4016);
            }
            set
            {
                this.Set(4016, value);
            }
        }
    }
}

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.Bb.BusinessObjects
{
    /// <summary>
    /// Service contract positions (service/maintenance) <p/> Konnektor: CRM_WP <p/> DB-Tabelle: MD_W_POS <p/> Content: TYP_W_INFO
    /// </summary>
    [Crm.Contracts.BusinessObjects.BusinessObject("WP", Vertical = VerticalType.Crm)]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    public class ServiceContractPosition : BusinessObjectBase
    {
        public ServiceContractPosition()
            : base(BusinessObjectTools.GetInfoAreaService("WP"))
        {
        }

        public ServiceContractPosition(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "WP"))
        {
        }

        public ServiceContractPosition(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "WP"), recordId)
        {
        }

        public ServiceContractPosition(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public ServiceContractPosition(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public ServiceContractPosition(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new ServiceContractPosition(InfoArea);
        }

        /// <summary>
        /// Trade
        /// </summary>
        public short CoGrp
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        /// <summary>
        /// Contract no.
        /// </summary>
        public int CoNo
        {
            get { return this.GetInt32(1, 0); }
            set { this.Set(1, value); }
        }

        /// <summary>
        /// Co trade
        /// </summary>
        /// <remarks>
        /// Trade within the context of co_no (e.g. price agreements for this combination of trade and supplier)
        /// </remarks>
        public short PeGrp
        {
            get { return this.GetInt16(2); }
            set { this.Set(2, value); }
        }

        /// <summary>
        /// Supplier
        /// </summary>
        public int PeNo
        {
            get { return this.GetInt32(3, 0); }
            set { this.Set(3, value); }
        }

        /// <summary>
        /// Service contract status
        /// </summary>
        /// <remarks>
        /// Status (cold, warm, ...)
        /// </remarks>
        public short ServiceContractStatNo
        {
            get { return this.GetInt16(4); }
            set { this.Set(4, value); }
        }

        /// <summary>
        /// Service contract no.
        /// </summary>
        public int ServiceContractSeqNo
        {
            get { return this.GetInt32(5, 0); }
            set { this.Set(5, value); }
        }

        /// <summary>
        /// Position status
        /// </summary>
        public short StatNo
        {
            get { return this.GetInt16(6); }
            set { this.Set(6, value); }
        }

        /// <summary>
        /// Position no.
        /// </summary>
        public int SeqNo
        {
            get { return this.GetInt32(7, 0); }
            set { this.Set(7, value); }
        }

        /// <summary>
        /// Variant
        /// </summary>
        /// <remarks>
        /// For CRM - IT use only!
        /// </remarks>
        public string ItemNo
        {
            get { return Get(8); }
            set { Set(8, value); }
        }

        /// <summary>
        /// Line item name
        /// </summary>
        public string ItemName
        {
            get { return Get(9); }
            set { Set(9, value); }
        }

        /// <summary>
        /// Article group
        /// </summary>
        /// <remarks>
        /// Analysis code 7 in the CRM - article record
        /// </remarks>
        public string Department
        {
            get { return Get(10); }
            set { Set(10, value); }
        }

        /// <summary>
        /// Article group 2
        /// </summary>
        /// <remarks>
        /// Analysis code 8 in the CRM - article record
        /// </remarks>
        public string ProductGroup
        {
            get { return Get(11); }
            set { Set(11, value); }
        }

        /// <summary>
        /// Product group
        /// </summary>
        /// <remarks>
        /// Analysis code 9 in the CRM - article record
        /// </remarks>
        public string Product
        {
            get { return Get(12); }
            set { Set(12, value); }
        }

        /// <summary>
        /// Quantity
        /// </summary>
        public double Quantity
        {
            get { return this.GetDouble(13); }
            set { this.Set(13, value); }
        }

        /// <summary>
        /// Selling price
        /// </summary>
        public double SellingPrice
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
        /// Discount %
        /// </summary>
        public double DiscountP
        {
            get { return this.GetPercent(16); }
            set { this.Set(16, value); }
        }

        /// <summary>
        /// Margin %
        /// </summary>
        public double MarginP
        {
            get { return this.GetPercent(17); }
            set { this.Set(17, value); }
        }

        /// <summary>
        /// Margin
        /// </summary>
        public double Margin
        {
            get { return this.GetDouble(18); }
            set { this.Set(18, value); }
        }

        /// <summary>
        /// Gross line price
        /// </summary>
        public double GrossLinePrice
        {
            get { return this.GetDouble(19); }
            set { this.Set(19, value); }
        }

        /// <summary>
        /// Net line price
        /// </summary>
        public double NetLinePrice
        {
            get { return this.GetDouble(20); }
            set { this.Set(20, value); }
        }

        /// <summary>
        /// Discount %
        /// </summary>
        /// <remarks>
        /// The discount percentage of the related Service Contract
        /// </remarks>
        public double ServiceContractDiscountP
        {
            get { return this.GetPercent(21); }
            set { this.Set(21, value); }
        }

        /// <summary>
        /// Value
        /// </summary>
        public double LineValue
        {
            get { return this.GetDouble(22); }
            set { this.Set(22, value); }
        }

        /// <summary>
        /// Quantity unit
        /// </summary>
        public double QuantityPerUnit
        {
            get { return this.GetDouble(23); }
            set { this.Set(23, value); }
        }

        /// <summary>
        /// Packaging unit
        /// </summary>
        /// <remarks>
        /// Unit packaging unit (e.g. 1 = unit, 3 = sales units, 4= pallet)
        /// </remarks>
        public string PackagingUnit
        {
            get { return Get(24); }
            set { Set(24, value); }
        }

        /// <summary>
        /// Item text
        /// </summary>
        public string Text
        {
            get { return Get(25); }
            set { Set(25, value); }
        }

        /// <summary>
        /// Position type
        /// </summary>
        public string PositionType
        {
            get { return Get(26); }
            set { Set(26, value); }
        }

        /// <summary>
        /// Currency
        /// </summary>
        public string Currency
        {
            get { return Get(4005); }
            set { Set(4005, value); }
        }

        /// <summary>
        /// VAT %
        /// </summary>
        public double VATTaxRate
        {
            get { return this.GetPercent(28); }
            set { this.Set(28, value); }
        }

        /// <summary>
        /// Absolute VAT
        /// </summary>
        public double VATabs
        {
            get { return this.GetDouble(29); }
            set { this.Set(29, value); }
        }

        /// <summary>
        /// Value including VAT
        /// </summary>
        public double ValueinclVAT
        {
            get { return this.GetDouble(30); }
            set { this.Set(30, value); }
        }

        /// <summary>
        /// Opportunity status
        /// </summary>
        /// <remarks>
        /// New column with version 7.0
        /// </remarks>
        public short OpportunityStatNo
        {
            get { return this.GetInt16(31); }
            set { this.Set(31, value); }
        }

        /// <summary>
        /// Opportunity no.
        /// </summary>
        /// <remarks>
        /// New column with version 7.0
        /// </remarks>
        public int OpportunitySeqNo
        {
            get { return this.GetInt32(32, 0); }
            set { this.Set(32, value); }
        }

        /// <summary>
        /// External reference
        /// </summary>
        /// <remarks>
        /// External reference
        /// </remarks>
        public string HeadExtKey
        {
            get { return Get(33); }
            set { Set(33, value); }
        }

        /// <summary>
        /// External line reference
        /// </summary>
        /// <remarks>
        /// External line reference
        /// </remarks>
        public string PosExtKey
        {
            get { return Get(34); }
            set { Set(34, value); }
        }

        /// <summary>
        /// Service
        /// </summary>
        public string Branch
        {
            get { return Get(35); }
            set { Set(35, value); }
        }

        /// <summary>
        /// Partial delivery OK
        /// </summary>
        public bool PartialDelivery
        {
            get { return this.GetBoolean(36); }
            set { this.Set(36, value); }
        }

        /// <summary>
        /// Charge
        /// </summary>
        public string Charge
        {
            get { return Get(37); }
            set { Set(37, value); }
        }

        /// <summary>
        /// Product group
        /// </summary>
        public string WareGroup
        {
            get { return Get(38); }
            set { Set(38, value); }
        }

        /// <summary>
        /// Basic quantity unit
        /// </summary>
        public string BasicQtyUnit
        {
            get { return Get(39); }
            set { Set(39, value); }
        }

        /// <summary>
        /// Volume per package
        /// </summary>
        public double BulkVolumes
        {
            get { return this.GetDouble(40); }
            set { this.Set(40, value); }
        }

        /// <summary>
        /// Sales quantity unit
        /// </summary>
        public string SalesQtyUnit
        {
            get { return Get(41); }
            set { Set(41, value); }
        }

        /// <summary>
        /// Shipping cond. 1
        /// </summary>
        public string DelivCond1
        {
            get { return Get(42); }
            set { Set(42, value); }
        }

        /// <summary>
        /// Shipping cond. 2
        /// </summary>
        public string DelivCond2
        {
            get { return Get(43); }
            set { Set(43, value); }
        }

        /// <summary>
        /// Rematch status
        /// </summary>
        public string MatchupStatus
        {
            get { return Get(44); }
            set { Set(44, value); }
        }

        /// <summary>
        /// Rematch date
        /// </summary>
        public DateTime MatchupDate
        {
            get { return this.GetDate(45); }
            set { this.Set(45, value); }
        }

        /// <summary>
        /// Time of last change
        /// </summary>
        public TimeSpan MatchupTime
        {
            get { return this.GetTime(46); }
            set { this.Set(46, value); }
        }

        /// <summary>
        /// Rematch mode
        /// </summary>
        public string MatchupMode
        {
            get { return Get(47); }
            set { Set(47, value); }
        }

        /// <summary>
        /// Tenant
        /// </summary>
        public int TenantNo
        {
            get { return this.GetInt32(4003, 0); }
            set { this.Set(4003, value); }
        }

        /// <summary>
        /// Type
        /// </summary>
        public string LinkType
        {
            get { return Get(4006); }
            set { Set(4006, value); }
        }

        /// <summary>
        /// Status
        /// </summary>
        public short LinkStatNo
        {
            get { return this.GetInt16(4007); }
            set { this.Set(4007, value); }
        }

        /// <summary>
        /// Data reference
        /// </summary>
        public int LinkSeqNo
        {
            get { return this.GetInt32(4008, 0); }
            set { this.Set(4008, value); }
        }

        /// <summary>
        /// Item master record
        /// </summary>
        /// <remarks>
        /// Ser number/Model/Type
        /// </remarks>
        public string Link
        {
            get { return Get(52); }
            set { Set(52, value); }
        }

        /// <summary>
        /// Reference
        /// </summary>
        /// <remarks>
        /// No validation for reference file ARTI
        /// </remarks>
        public string ItemMaster
        {
            get { return Get(53); }
            set { Set(53, value); }
        }

        /// <summary>
        /// Opportunity number
        /// </summary>
        /// <remarks>
        /// Opportunity no. has to exist in CRM - opportunity file and has to be linked with selected CRM - service order
        /// </remarks>
        public string Opportunity
        {
            get { return Get(54); }
            set { Set(54, value); }
        }

        /// <summary>
        /// Description
        /// </summary>
        /// <remarks>
        /// Row with name of article/activity/reference (no text field expands as the description items are limited to 20 characters)
        /// </remarks>
        public string Description
        {
            get { return Get(55); }
            set { Set(55, value); }
        }

        /// <summary>
        /// Selling price foreign currency
        /// </summary>
        /// <remarks>
        /// Sell price of position in foreign currency
        /// </remarks>
        public string SellingPrice2C
        {
            get { return Get(56); }
            set { Set(56, value); }
        }

        /// <summary>
        /// Buying pricce foreign currency
        /// </summary>
        /// <remarks>
        /// Buying price in foreign currency
        /// </remarks>
        public string PurchasePrice2C
        {
            get { return Get(57); }
            set { Set(57, value); }
        }

        /// <summary>
        /// Gross total amount (foreign currency)
        /// </summary>
        /// <remarks>
        /// Total amount  of the row in foreign currency before deduction of discount.
        /// </remarks>
        public string GrossLinePrice2C
        {
            get { return Get(58); }
            set { Set(58, value); }
        }

        /// <summary>
        /// Net total amount (foreign currency)
        /// </summary>
        /// <remarks>
        /// Total amount of the row in foreign currency after deduction of discount.
        /// </remarks>
        public string NetLinePrice2C
        {
            get { return Get(59); }
            set { Set(59, value); }
        }

        /// <summary>
        /// Value in foreign currency
        /// </summary>
        public string LineValue2C
        {
            get { return Get(60); }
            set { Set(60, value); }
        }

        /// <summary>
        /// Value inclusief VAT
        /// </summary>
        /// <remarks>
        /// value of row in foreign currency incl. VAT
        /// </remarks>
        public string ValueinclVAT2C
        {
            get { return Get(61); }
            set { Set(61, value); }
        }

        /// <summary>
        /// Created
        /// </summary>
        public DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        /// <summary>
        /// Last change
        /// </summary>
        public DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        /// <summary>
        /// Deleted
        /// </summary>
        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        /// <summary>
        /// Owner
        /// </summary>
        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        /// <summary>
        /// Completed
        /// </summary>
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        /// <summary>
        /// No longer offered
        /// </summary>
        public bool Inactive
        {
            get { return this.GetBoolean(67); }
            set { this.Set(67, value); }
        }

        /// <summary>
        /// Created (Time)
        /// </summary>
        public TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        /// <summary>
        /// Last change (Time)
        /// </summary>
        public TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }
}

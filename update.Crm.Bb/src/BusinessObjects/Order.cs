namespace update.Crm.Bb.BusinessObjects {
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using update.Lib.Contracts.Services;
    using update.Crm.BusinessObjects;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Extensions;
    /// <summary>
    /// Provides access to the Order-InfoArea.
    /// </summary>
    [BusinessObject("AU", Vertical=update.Lib.Contracts.VerticalType.BbAlviZa)]
    [ExcludeFromCodeCoverage]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public class Order : update.Crm.BusinessObjects.Order {
        public Order() 
                    : base(BusinessObjectTools.GetInfoAreaService("AU")) {
        }
        public Order(update.Lib.Contracts.Services.IServiceLocator services) 
                    : this(BusinessObjectTools.GetInfoAreaService(services, "AU")) {
        }
        public Order(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) 
                    : this(BusinessObjectTools.GetInfoAreaService(services, "AU"), recordId) {
        }
        public Order(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, System.String defaultsName = null)
                    : base(infoArea, defaultsName) {
        }
        public Order(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
                    : base(infoArea, recordId) {
        }
        public Order(update.Crm.Contracts.BusinessObjects.IBusinessObject bo)
                    : base(bo) {
        }
        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance() {
            return new global::update.Crm.Bb.BusinessObjects.Order(this.InfoArea);
        }
        /// <summary>
        /// Gets or sets the field "SerNo" (Serial No.). <br/>
        /// Format String is "####"  <br/>
        /// Serial number which is assigned by the corporate headquarters <br/>
        /// Data Type: SHORT  <br/>
        /// Max. Length: 5 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 5 <br/>
        /// <br/>
        /// </summary>
        public System.Int16 SerNo {
            get { return this.GetInt16(3); }
            set { this.Set(3, value); }
        }
        /// <summary>
        /// Gets or sets the field "CustOfferNo" (Quotation No.). <br/>
        /// Unique identification of a quotation <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 25 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 25 <br/>
        /// <br/>
        /// </summary>
        public System.String CustOfferNo {
            get { return this.Get(6); }
            set { this.Set(6, value); }
        }
        /// <summary>
        /// Gets or sets the field "DeliveryAddr" (Delivery Add.). <br/>
        /// Code which is assigned to the delivery address <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 25 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 25 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String DeliveryAddr {
            get { return this.Get(7); }
            set { this.Set(7, value); }
        }
        /// <summary>
        /// Gets or sets the field "CustOrderNo2" (Cust.Order No.2). <br/>
        /// Second purchase order number which was assigned by the customer <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 25 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 25 <br/>
        /// <br/>
        /// </summary>
        public System.String CustOrderNo2 {
            get { return this.Get(8); }
            set { this.Set(8, value); }
        }
        /// <summary>
        /// Gets or sets the field "CustRef" (Cust.Reference). <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 15 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 15 <br/>
        /// <br/>
        /// </summary>
        public System.String CustRef {
            get { return this.Get(9); }
            set { this.Set(9, value); }
        }
        /// <summary>
        /// Gets or sets the field "OrdValue" (Order Value). <br/>
        /// Is updated during order entry and cannot be entered by the user.  <br/>
        /// Data Type: DOUBLE  <br/>
        /// Max. Length: 14 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 14 <br/>
        /// <br/>
        /// </summary>
        public System.Double OrdValue {
            get { return this.GetDouble(11); }
            set { this.Set(11, value); }
        }
        /// <summary>
        /// Gets or sets the field "PurchasePrice" (Order Costs). <br/>
        /// Sum of costs entered for the positions in an order <br/>
        /// Data Type: DOUBLE  <br/>
        /// Max. Length: 14 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 14 <br/>
        /// <br/>
        /// </summary>
        public System.Double PurchasePrice {
            get { return this.GetDouble(12); }
            set { this.Set(12, value); }
        }
        /// <summary>
        /// Gets or sets the field "SalesRepID" (Sales Rep.ID). <br/>
        /// Sales rep. for a goods or service transaction Format: nnnnnnn <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 SalesRepID {
            get { return this.GetInt32(17, 0); }
            set { this.Set(17, value); }
        }
        /// <summary>
        /// Gets or sets the field "Area" (GOA State Code). <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 15 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 15 <br/>
        /// <br/>
        /// </summary>
        public System.String Area {
            get { return this.Get(19); }
            set { this.Set(19, value); }
        }
        /// <summary>
        /// Gets or sets the field "ORDate" (Sales Date). <br/>
        /// Date on which an procuration is concluded <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime ORDate {
            get { return this.GetDate(20); }
            set { this.Set(20, value); }
        }
        /// <summary>
        /// Gets or sets the field "InvDate" (End2End Date). <br/>
        /// Date on which an order was invoiced <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime InvDate {
            get { return this.GetDate(21); }
            set { this.Set(21, value); }
        }
        /// <summary>
        /// Gets or sets the field "PlannDelivDate" (Exp. Deliv.). <br/>
        /// Planned delivery date  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime PlannDelivDate {
            get { return this.GetDate(23); }
            set { this.Set(23, value); }
        }
        /// <summary>
        /// Gets or sets the field "PartialDeliv" (Dlvr.allowed). <br/>
        /// Indicates if partial deliveries are permitted in the case of orders containing several positions  <br/>
        /// Data Type: LOGIC  <br/>
        /// </summary>
        public System.Boolean PartialDeliv {
            get { return this.GetBoolean(24); }
            set { this.Set(24, value); }
        }
        /// <summary>
        /// Gets or sets the field "Lang" (Language). <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 1 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 1 <br/>
        /// <br/>
        /// </summary>
        public System.String Lang {
            get { return this.Get(25); }
            set { this.Set(25, value); }
        }
        /// <summary>
        /// Gets or sets the field "ActivityNo" (Action No.). <br/>
        /// Unique number of an action <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 1 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String ActivityNo {
            get { return this.Get(27); }
            set { this.Set(27, value); }
        }
        /// <summary>
        /// Gets or sets the field "Initiative" (Initiative). <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 10 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 10 <br/>
        /// <br/>
        /// </summary>
        public System.String Initiative {
            get { return this.Get(28); }
            set { this.Set(28, value); }
        }
        /// <summary>
        /// Gets or sets the field "CorpPriceList" (Corp. Price List). <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 8 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 8 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String CorpPriceList {
            get { return this.Get(29); }
            set { this.Set(29, value); }
        }
        /// <summary>
        /// Gets or sets the field "DelivCond1" (Del.Terms). <br/>
        /// Delivery terms, document entries for shipping documents  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 15 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 15 <br/>
        /// <br/>
        /// </summary>
        public System.String DelivCond1 {
            get { return this.Get(30); }
            set { this.Set(30, value); }
        }
        /// <summary>
        /// Gets or sets the field "PaymCond" (Pay.Cond.). <br/>
        /// Payment terms, document entries for shipping documents  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 25 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 25 <br/>
        /// <br/>
        /// </summary>
        public System.String PaymCond {
            get { return this.Get(31); }
            set { this.Set(31, value); }
        }
        /// <summary>
        /// Gets or sets the field "RevenueConsolidation" (Revenue Consolidation). <br/>
        /// Sales Orders: Revenue consolidation enabled  <br/>
        /// Data Type: LOGIC  <br/>
        /// </summary>
        public System.Boolean RevenueConsolidation {
            get { return this.GetBoolean(32); }
            set { this.Set(32, value); }
        }
        /// <summary>
        /// Gets or sets the field "OrderText" (Order Text). <br/>
        /// Contains all note entries (order positions) <br/>
        /// Data Type: MEMO  <br/>
        /// </summary>
        public System.String OrderText {
            get { return this.Get(33); }
            set { this.Set(33, value); }
        }
        /// <summary>
        /// Gets or sets the field "ProjectsStatNo" (Project Stat.No.). <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 5 <br/>
        /// <br/>
        /// </summary>
        public System.Int16 ProjectsStatNo {
            get { return this.GetInt16(34); }
            set { this.Set(34, value); }
        }
        /// <summary>
        /// Gets or sets the field "ProjectsSeqNo" (Proj.Seg.No.). <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 ProjectsSeqNo {
            get { return this.GetInt32(35, 0); }
            set { this.Set(35, value); }
        }
        /// <summary>
        /// Gets or sets the field "ProjectStatNo" (Project Status No.). <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 5 <br/>
        /// <br/>
        /// </summary>
        public System.Int16 ProjectStatNo {
            get { return this.GetInt16(36); }
            set { this.Set(36, value); }
        }
        /// <summary>
        /// Gets or sets the field "ProjectSeqNo" (Project Seq.No.). <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 ProjectSeqNo {
            get { return this.GetInt32(37, 0); }
            set { this.Set(37, value); }
        }
        /// <summary>
        /// Gets or sets the field "Project" (Project). <br/>
        /// Project number <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 25 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 25 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String Project {
            get { return this.Get(65); }
            set { this.Set(65, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeC11" (Free String 11). <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 100 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 100 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String FreeC11 {
            get { return this.Get(80); }
            set { this.Set(80, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeC12" (Payment Method). <br/>
        /// Payment Methode <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 100 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 100 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String FreeC12 {
            get { return this.Get(81); }
            set { this.Set(81, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeC13" (Lease).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 100 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 100 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String FreeC13 {
            get { return this.Get(82); }
            set { this.Set(82, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeC14" (AG).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 100 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 100 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String FreeC14 {
            get { return this.Get(83); }
            set { this.Set(83, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeC15" (FreeC15).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 100 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 100 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String FreeC15 {
            get { return this.Get(84); }
            set { this.Set(84, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeC16" (Price Agreement No.).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 100 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 100 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String FreeC16 {
            get { return this.Get(85); }
            set { this.Set(85, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeC17" (EAN Number).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 100 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 100 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String FreeC17 {
            get { return this.Get(86); }
            set { this.Set(86, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeC18" (FreeC18).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 100 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 100 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String FreeC18 {
            get { return this.Get(87); }
            set { this.Set(87, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeC19" (FreeC19).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 100 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 100 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String FreeC19 {
            get { return this.Get(88); }
            set { this.Set(88, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeC20" (FreeC20).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 100 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 100 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String FreeC20 {
            get { return this.Get(89); }
            set { this.Set(89, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN6" (Free Number 6). <br/>
        /// This field is financially irrelevant and can be used for data added at customer's request. <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN6 {
            get { return this.GetInt32(92, 0); }
            set { this.Set(92, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN7" (Delivery No. Closed).  <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 8 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN7 {
            get { return this.GetInt32(93, 0); }
            set { this.Set(93, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN8" (Free Number 8). <br/>
        /// This field is financially irrelevant and can be used for data added at customer's request. <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN8 {
            get { return this.GetInt32(94, 0); }
            set { this.Set(94, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN9" (Free Number 9). <br/>
        /// This field is financially irrelevant and can be used for data added at customer's request. <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN9 {
            get { return this.GetInt32(95, 0); }
            set { this.Set(95, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN10" (nN10). <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN10 {
            get { return this.GetInt32(96, 0); }
            set { this.Set(96, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN11" (FreeN11). <br/>
        /// nN11 (INTEGER) <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN11 {
            get { return this.GetInt32(97, 0); }
            set { this.Set(97, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN12" (FreeN12). <br/>
        /// nN12 (INTEGER) <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN12 {
            get { return this.GetInt32(98, 0); }
            set { this.Set(98, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN13" (FreeN13). <br/>
        /// nN13 (INTEGER) <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN13 {
            get { return this.GetInt32(99, 0); }
            set { this.Set(99, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN14" (FreeN14). <br/>
        /// nN14 (INTEGER) <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN14 {
            get { return this.GetInt32(100, 0); }
            set { this.Set(100, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN15" (FreeN15). <br/>
        /// nN15 (INTEGER) <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN15 {
            get { return this.GetInt32(101, 0); }
            set { this.Set(101, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN16" (nN16). <br/>
        /// nN16 (INTEGER) <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN16 {
            get { return this.GetInt32(102, 0); }
            set { this.Set(102, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN17" (nN17). <br/>
        /// nN17 (INTEGER) <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN17 {
            get { return this.GetInt32(103, 0); }
            set { this.Set(103, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN18" (nN18). <br/>
        /// nN18 (INTEGER) <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN18 {
            get { return this.GetInt32(104, 0); }
            set { this.Set(104, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN19" (nN19). <br/>
        /// nN19 (INTEGER) <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN19 {
            get { return this.GetInt32(105, 0); }
            set { this.Set(105, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeN20" (nN20). <br/>
        /// nN20 (INTEGER) <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 FreeN20 {
            get { return this.GetInt32(106, 0); }
            set { this.Set(106, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD6" (Entry Date) <br/>
        /// Package entry date <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD6 {
            get { return this.GetDate(109); }
            set { this.Set(109, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD7" (Build Up Time).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD7 {
            get { return this.GetDate(110); }
            set { this.Set(110, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD8" (Project Finish). <br/>
        /// End of project completion <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD8 {
            get { return this.GetDate(111); }
            set { this.Set(111, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD9" (Start).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD9 {
            get { return this.GetDate(112); }
            set { this.Set(112, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD10" (Dismantle).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD10 {
            get { return this.GetDate(113); }
            set { this.Set(113, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD11" (TD19.02.).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD11 {
            get { return this.GetDate(114); }
            set { this.Set(114, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD12" (VKP19.02.).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD12 {
            get { return this.GetDate(115); }
            set { this.Set(115, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD13" (EDP 19.02.).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD13 {
            get { return this.GetDate(116); }
            set { this.Set(116, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD14" (SOM19.02.).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD14 {
            get { return this.GetDate(117); }
            set { this.Set(117, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD15" (Duration "from").
        /// FreeD15 (DATE)  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD15 {
            get { return this.GetDate(118); }
            set { this.Set(118, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD16" (Duration "to").  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD16 {
            get { return this.GetDate(119); }
            set { this.Set(119, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD17" (FreeD17).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD17 {
            get { return this.GetDate(120); }
            set { this.Set(120, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD18" (FreeD18).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD18 {
            get { return this.GetDate(121); }
            set { this.Set(121, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD19" (FreeD19).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD19 {
            get { return this.GetDate(122); }
            set { this.Set(122, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeD20" (FreeD20).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime FreeD20 {
            get { return this.GetDate(123); }
            set { this.Set(123, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeDec7" (Special Discount Project). <br/>
        /// This field is financially irrelevant and can be used for data added at customer's request. <br/>
        /// Data Type: DOUBLE  <br/>
        /// Max. Length: 24 <br/>
        /// RegEx Template: Decimal20_8 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Regular Expression: "^((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-))([_]((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-)))?\z" + Value of the constant DECIMAL20_8 <br/>
        ///   - Maximum Length: 24 <br/>
        /// <br/>
        /// </summary>
        public System.Double FreeDec7 {
            get { return this.GetDouble(127); }
            set { this.Set(127, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeDec8" (SA CSV1.GI.).  <br/>
        /// Data Type: DOUBLE  <br/>
        /// Max. Length: 24 <br/>
        /// RegEx Template: Decimal20_8 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Regular Expression: "^((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-))([_]((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-)))?\z" + Value of the constant DECIMAL20_8 <br/>
        ///   - Maximum Length: 24 <br/>
        /// <br/>
        /// </summary>
        public System.Double FreeDec8 {
            get { return this.GetDouble(128); }
            set { this.Set(128, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeDec9" (SA Pr.Pos.T.).  <br/>
        /// Data Type: DOUBLE  <br/>
        /// Max. Length: 24 <br/>
        /// RegEx Template: Decimal20_8 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Regular Expression: "^((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-))([_]((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-)))?\z" + Value of the constant DECIMAL20_8 <br/>
        ///   - Maximum Length: 24 <br/>
        /// <br/>
        /// </summary>
        public System.Double FreeDec9 {
            get { return this.GetDouble(129); }
            set { this.Set(129, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeDec10" (SA Pr.Pos.P.).  <br/>
        /// Data Type: DOUBLE  <br/>
        /// Max. Length: 24 <br/>
        /// RegEx Template: Decimal20_8 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Regular Expression: "^((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-))([_]((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-)))?\z" + Value of the constant DECIMAL20_8 <br/>
        ///   - Maximum Length: 24 <br/>
        /// <br/>
        /// </summary>
        public System.Double FreeDec10 {
            get { return this.GetDouble(130); }
            set { this.Set(130, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeP6" (SpecialDisCount Proj.). <br/>
        /// This field is financially irrelevant and can be used for data added at customer's request. <br/>
        /// Data Type: PERCENT  <br/>
        /// Max. Length: 20 <br/>
        /// RegEx Template: Percent <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Regular Expression: Value of the constant PERCENT + "_\z  <br/>
        ///   - Maximum Length: 20 <br/>
        /// <br/>
        /// </summary>
        public System.Double FreeP6 {
            get { return this.GetPercent(133, 0D); }
            set { this.Set(133, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeP7" (SA Discount). <br/>
        /// Special discount (%)  <br/>
        /// Data Type: PERCENT  <br/>
        /// Max. Length: 20 <br/>
        /// RegEx Template: Percent <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Regular Expression: Value of the constant PERCENT + "_\z  <br/>
        ///   - Maximum Length: 20 <br/>
        /// <br/>
        /// </summary>
        public System.Double FreeP7 {
            get { return this.GetPercent(134, 0D); }
            set { this.Set(134, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeP8" (SA Discount). <br/>
        /// Special discount (%)  <br/>
        /// Data Type: PERCENT  <br/>
        /// Max. Length: 20 <br/>
        /// RegEx Template: Percent <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Regular Expression: Value of the constant PERCENT + "_\z  <br/>
        ///   - Maximum Length: 20 <br/>
        /// <br/>
        /// </summary>
        public System.Double FreeP8 {
            get { return this.GetPercent(135, 0D); }
            set { this.Set(135, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeCHead1" (Prod.Test Result).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 100 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 100 <br/>
        /// <br/>
        /// </summary>
        public System.String FreeCHead1 {
            get { return this.Get(136); }
            set { this.Set(136, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeCHead2" (Technical Coordination).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 100 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 100 <br/>
        /// <br/>
        /// </summary>
        public System.String FreeCHead2 {
            get { return this.Get(137); }
            set { this.Set(137, value); }
        }
        /// <summary>
        /// Gets or sets the field "FreeCHead3" (SA Group No.).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 100 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 100 <br/>
        /// <br/>
        /// </summary>
        public System.String FreeCHead3 {
            get { return this.Get(138); }
            set { this.Set(138, value); }
        }
        /// <summary>
        /// Gets or sets the field "VATabs" (VAT in Cur.). <br/>
        /// VAT rate  <br/>
        /// Data Type: DOUBLE  <br/>
        /// Max. Length: 14 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 14 <br/>
        /// <br/>
        /// </summary>
        public System.Double VATabs {
            get { return this.GetDouble(139); }
            set { this.Set(139, value); }
        }
        /// <summary>
        /// Gets or sets the field "OrderValueinclVAT" (Order Value (inkl. VAT)).  <br/>
        /// Data Type: DOUBLE  <br/>
        /// Max. Length: 14 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 14 <br/>
        /// <br/>
        /// </summary>
        public System.Double OrderValueinclVAT {
            get { return this.GetDouble(140); }
            set { this.Set(140, value); }
        }
        /// <summary>
        /// Gets or sets the field "AU2VOrderValue" (The Order Value2 formatted). <br/>
        /// AU2V <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 25 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 25 <br/>
        /// <br/>
        /// </summary>
        public System.String AU2VOrderValue {
            get { return this.Get(141); }
            set { this.Set(141, value); }
        }
        /// <summary>
        /// Gets or sets the field "AU2VPurchasePrice" (V Purchase Price).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 25 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 25 <br/>
        /// <br/>
        /// </summary>
        public System.String AU2VPurchasePrice {
            get { return this.Get(142); }
            set { this.Set(142, value); }
        }
        /// <summary>
        /// Gets or sets the field "AU2VDiscount" (The Order Value2 formatted). <br/>
        /// AU2V (Readonly : Text) <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 25 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 25 <br/>
        /// <br/>
        /// </summary>
        public System.String AU2VDiscount {
            get { return this.Get(143); }
            set { this.Set(143, value); }
        }
        /// <summary>
        /// Gets or sets the field "AU2VOrderValueinclVAT" (AU2V (Readonly : Text)).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 25 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 25 <br/>
        /// <br/>
        /// </summary>
        public System.String AU2VOrderValueinclVAT {
            get { return this.Get(144); }
            set { this.Set(144, value); }
        }
        /// <summary>
        /// Gets or sets the field "SalesRepGrpID" (Role Group ID). <br/>
        /// Applies to the order: Contact person, account executive <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 SalesRepGrpID {
            get { return this.GetInt32(159, 0); }
            set { this.Set(159, value); }
        }
        /// <summary>
        /// Gets or sets the field "SalesRep" (Employee). <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 65 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 65 <br/>
        /// <br/>
        /// </summary>
        public System.String SalesRep {
            get { return this.Get(161); }
            set { this.Set(161, value); }
        }
        /// <summary>
        /// Gets or sets the field "SalesRepGrp" (Group).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 40 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 40 <br/>
        /// <br/>
        /// </summary>
        public System.String SalesRepGrp {
            get { return this.Get(163); }
            set { this.Set(163, value); }
        }
        /// <summary>
        /// Gets or sets the field "ServiceStatus" (Service Status). <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 15 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 15 <br/>
        /// <br/>
        /// </summary>
        public System.String ServiceStatus {
            get { return this.Get(169); }
            set { this.Set(169, value); }
        }
        /// <summary>
        /// Gets or sets the field "CreationDate" (Created on). <br/>
        /// Date on which the complaint was generated  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime CreationDate {
            get { return this.GetDate(170); }
            set { this.Set(170, value); }
        }
        /// <summary>
        /// Gets or sets the field "CreationTime" (Created at). <br/>
        /// Time at which the complaint was generated  <br/>
        /// Data Type: TIME  <br/>
        /// </summary>
        public System.TimeSpan CreationTime {
            get { return this.GetTime(171); }
            set { this.Set(171, value); }
        }
        /// <summary>
        /// Gets or sets the field "DueDate" (Due date). <br/>
        /// The date for completion of the complaint  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime DueDate {
            get { return this.GetDate(172); }
            set { this.Set(172, value); }
        }
        /// <summary>
        /// Gets or sets the field "DueTime" (Due time).  <br/>
        /// Data Type: TIME  <br/>
        /// </summary>
        public System.TimeSpan DueTime {
            get { return this.GetTime(173); }
            set { this.Set(173, value); }
        }
        /// <summary>
        /// Gets or sets the field "CompletionDate" (Completion date).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        public System.DateTime CompletionDate {
            get { return this.GetDate(174); }
            set { this.Set(174, value); }
        }
        /// <summary>
        /// Gets or sets the field "CompletionTime" (Compl. time).  <br/>
        /// Data Type: TIME  <br/>
        /// </summary>
        public System.TimeSpan CompletionTime {
            get { return this.GetTime(175); }
            set { this.Set(175, value); }
        }
        /// <summary>
        /// Gets or sets the field "ProblemDescription" (Description).  <br/>
        /// Data Type: MEMO  <br/>
        /// </summary>
        public System.String ProblemDescription {
            get { return this.Get(176); }
            set { this.Set(176, value); }
        }
        /// <summary>
        /// Gets or sets the field "Reason" (Reason).  <br/>
        /// Data Type: MEMO  <br/>
        /// </summary>
        public System.String Reason {
            get { return this.Get(177); }
            set { this.Set(177, value); }
        }
        /// <summary>
        /// Gets or sets the field "Resolution" (Solution).  <br/>
        /// Data Type: MEMO  <br/>
        /// </summary>
        public System.String Resolution {
            get { return this.Get(178); }
            set { this.Set(178, value); }
        }
        /// <summary>
        /// Gets or sets the field "CreatedByID" (Created By ID).  <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 CreatedByID {
            get { return this.GetInt32(179, 0); }
            set { this.Set(179, value); }
        }
        /// <summary>
        /// Gets or sets the field "CreatedBy" (Created By).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 65 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 65 <br/>
        /// <br/>
        /// </summary>
        public System.String CreatedBy {
            get { return this.Get(180); }
            set { this.Set(180, value); }
        }
        /// <summary>
        /// Gets or sets the field "CreatedByGrpID" (Created by Role Group ID).  <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 CreatedByGrpID {
            get { return this.GetInt32(181, 0); }
            set { this.Set(181, value); }
        }
        /// <summary>
        /// Gets or sets the field "CreatedByGrp" (Created By Role Group).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 40 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 40 <br/>
        /// <br/>
        /// </summary>
        public System.String CreatedByGrp {
            get { return this.Get(182); }
            set { this.Set(182, value); }
        }
        /// <summary>
        /// Gets or sets the field "CompletedByID" (Compl. by ID).  <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 CompletedByID {
            get { return this.GetInt32(183, 0); }
            set { this.Set(183, value); }
        }
        /// <summary>
        /// Gets or sets the field "CompletedBy" (Compl. by).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 65 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 65 <br/>
        /// <br/>
        /// </summary>
        public System.String CompletedBy {
            get { return this.Get(184); }
            set { this.Set(184, value); }
        }
        /// <summary>
        /// Gets or sets the field "CompletedByGrpID" (Compl.by R.Gr.ID).  <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 CompletedByGrpID {
            get { return this.GetInt32(185, 0); }
            set { this.Set(185, value); }
        }
        /// <summary>
        /// Gets or sets the field "CompletedByGrp" (Compl. by Role Grp).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 40 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 40 <br/>
        /// <br/>
        /// </summary>
        public System.String CompletedByGrp {
            get { return this.Get(186); }
            set { this.Set(186, value); }
        }
        /// <summary>
        /// Gets or sets the field "ServiceContractStatNo" (Service Contract Stat.No.). <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 5 <br/>
        /// <br/>
        /// </summary>
        public System.Int16 ServiceContractStatNo {
            get { return this.GetInt16(187); }
            set { this.Set(187, value); }
        }
        /// <summary>
        /// Gets or sets the field "ServiceContractSeqNo" (Serv.Contr.Seq.No.).  <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 ServiceContractSeqNo {
            get { return this.GetInt32(188, 0); }
            set { this.Set(188, value); }
        }
        /// <summary>
        /// Gets or sets the field "ServiceContract" (Service Contract).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 25 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 25 <br/>
        /// <br/>
        /// </summary>
        public System.String ServiceContract {
            get { return this.Get(189); }
            set { this.Set(189, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-ContractType" (Cont.Type).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 25 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 25 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-ContractType")]
        public System.String SCContractType {
            get { return this.Get(190); }
            set { this.Set(190, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-Duration" (Duration). <br/>
        /// Amount of billable contract weeks or months.  <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 3 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-Duration")]
        public System.Int32 SCDuration {
            get { return this.GetInt32(191, 0); }
            set { this.Set(191, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-DurationUnit" (Dur.Unit).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 16 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 16 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-DurationUnit")]
        public System.String SCDurationUnit {
            get { return this.Get(192); }
            set { this.Set(192, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-BeginDate" (Begin Date).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        [BusinessObjectField("SC-BeginDate")]
        public System.DateTime SCBeginDate {
            get { return this.GetDate(193); }
            set { this.Set(193, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-EndDate" (End Date).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        [BusinessObjectField("SC-EndDate")]
        public System.DateTime SCEndDate {
            get { return this.GetDate(194); }
            set { this.Set(194, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-BeginPaymentDate" (B.Pay.Date).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        [BusinessObjectField("SC-BeginPaymentDate")]
        public System.DateTime SCBeginPaymentDate {
            get { return this.GetDate(195); }
            set { this.Set(195, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-BillingCycle" (Bill, Cycle).  <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 3 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-BillingCycle")]
        public System.Int32 SCBillingCycle {
            get { return this.GetInt32(196, 0); }
            set { this.Set(196, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-BillingUnit" (Bill.Unit). <br/>
        /// Billing interval  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 16 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 16 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-BillingUnit")]
        public System.String SCBillingUnit {
            get { return this.Get(197); }
            set { this.Set(197, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-BaseAmount" (Base Amount). <br/>
        /// Data Type: DOUBLE  <br/>
        /// Max. Length: 24 <br/>
        /// RegEx Template: Decimal14_4u <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Regular Expression: "^((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-))([_]((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-)))?\z" + Value of the constant DECIMAL14_4U <br/>
        ///   - Maximum Length: 24 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-BaseAmount")]
        public System.Double SCBaseAmount {
            get { return this.GetDouble(198); }
            set { this.Set(198, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-PercentageRate" (Percentage Rate).  <br/>
        /// Data Type: PERCENT  <br/>
        /// Max. Length: 20 <br/>
        /// RegEx Template: Percent <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Regular Expression: Value of the constant PERCENT + "_\z  <br/>
        ///   - Maximum Length: 20 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-PercentageRate")]
        public System.Double SCPercentageRate {
            get { return this.GetPercent(199, 0D); }
            set { this.Set(199, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-ServiceAmount" (Service Amount). <br/>
        /// Data Type: DOUBLE  <br/>
        /// Max. Length: 24 <br/>
        /// RegEx Template: Decimal14_4u <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Regular Expression: "^((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-))([_]((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-)))?\z" + Value of the constant DECIMAL14_4U <br/>
        ///   - Maximum Length: 24 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-ServiceAmount")]
        public System.Double SCServiceAmount {
            get { return this.GetDouble(200); }
            set { this.Set(200, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-ServiceFlatCharge" (Service Flat Charg).  <br/>
        /// Data Type: DOUBLE  <br/>
        /// Max. Length: 24 <br/>
        /// RegEx Template: Decimal14_4u <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Regular Expression: "^((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-))([_]((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-)))?\z" + Value of the constant DECIMAL14_4U <br/>
        ///   - Maximum Length: 24 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-ServiceFlatCharge")]
        public System.Double SCServiceFlatCharge {
            get { return this.GetDouble(201); }
            set { this.Set(201, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-ProactiveCycle" (Proactive Cycle).  <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 3 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-ProactiveCycle")]
        public System.Int32 SCProactiveCycle {
            get { return this.GetInt32(202, 0); }
            set { this.Set(202, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-ProactiveUnit" (Proactive Unit).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 16 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 16 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-ProactiveUnit")]
        public System.String SCProactiveUnit {
            get { return this.Get(203); }
            set { this.Set(203, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-ResponseTimeSLA" (Response TimeSLA).  <br/>
        /// Data Type: INTEGER  <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 3 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-ResponseTimeSLA")]
        public System.Int32 SCResponseTimeSLA {
            get { return this.GetInt32(204, 0); }
            set { this.Set(204, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-ResponseTimeUnit" (Resp.TimeUnit).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 16 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 16 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-ResponseTimeUnit")]
        public System.String SCResponseTimeUnit {
            get { return this.Get(205); }
            set { this.Set(205, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-LastAppointment" (Last Appointment).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        [BusinessObjectField("SC-LastAppointment")]
        public System.DateTime SCLastAppointment {
            get { return this.GetDate(206); }
            set { this.Set(206, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-NextAppointment" (Next Appointment).  <br/>
        /// Data Type: DATE  <br/>
        /// </summary>
        [BusinessObjectField("SC-NextAppointment")]
        public System.DateTime SCNextAppointment {
            get { return this.GetDate(207); }
            set { this.Set(207, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-Text" (Text).  <br/>
        /// Data Type: MEMO  <br/>
        /// </summary>
        [BusinessObjectField("SC-Text")]
        public System.String SCText {
            get { return this.Get(208); }
            set { this.Set(208, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-Comment" (Comment).  <br/>
        /// Data Type: MEMO  <br/>
        /// </summary>
        [BusinessObjectField("SC-Comment")]
        public System.String SCComment {
            get { return this.Get(209); }
            set { this.Set(209, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-BaseAmount2C" (Base Amount2).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 32 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 32 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-BaseAmount2C")]
        public System.String SCBaseAmount2C {
            get { return this.Get(210); }
            set { this.Set(210, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-ServiceAmount2C" (Serv.Amount2).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 32 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 32 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-ServiceAmount2C")]
        public System.String SCServiceAmount2C {
            get { return this.Get(211); }
            set { this.Set(211, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-ServiceFlatCharge2C" (Flat Char Amount2).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 32 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 32 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-ServiceFlatCharge2C")]
        public System.String SCServiceFlatCharge2C {
            get { return this.Get(212); }
            set { this.Set(212, value); }
        }
        /// <summary>
        /// Gets or sets the field "SC-ContractNo" (Contract No.).  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 25 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 25 <br/>
        /// <br/>
        /// </summary>
        [BusinessObjectField("SC-ContractNo")]
        public System.String SCContractNo {
            get { return this.Get(213); }
            set { this.Set(213, value); }
        }
        /// <summary>
        /// Gets or sets the field "AccountingArea" (Accounting Area). <br/>
        /// Determines whether the document is a national, export or import document. The document text type depends on this field.  <br/>
        /// Data Type: TEXT  <br/>
        /// Max. Length: 50 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Maximum Length: 50 <br/>
        /// <br/>
        /// The following references are defined for the field. <br/>
        /// </summary>
        public System.String AccountingArea {
            get { return this.Get(216); }
            set { this.Set(216, value); }
        }
        /// <summary>
        /// Gets or sets the field "StockEffectivePositions" (Effective Storage Items). <br/>
        /// Sales Order: Contains the number of order positions that are relevant for Stock.  <br/>
        /// Data Type: INTEGER  <br/>
        /// Max. Length: 7 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Minimum Value: 0 <br/>
        ///   - Maximum Length: 7 <br/>
        /// <br/>
        /// </summary>
        public System.Int32 StockEffectivePositions {
            get { return this.GetInt32(219, 0); }
            set { this.Set(219, value); }
        }
        /// <summary>
        /// Gets or sets the field "SumPOQ" (Sum Partial Order Quantity). <br/>
        /// Hier wird der ursprng. bestelle Menge aller Auftragspositionen die dejenigen Positionen (des jeweiligen Auftrags) enthalten die verfgbar gestellt wurden.  <br/>
        /// Data Type: DOUBLE  <br/>
        /// Max. Length: 24 <br/>
        /// RegEx Template: Decimal20_8 <br/>
        /// <br/>
        /// The following data constraints have been defined for the field:  <br/>
        ///   - Regular Expression: "^((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-))([_]((-?\d+([.,\u066b]\d+)?([eE][+-]?\d+)?)|(-)))?\z" + Value of the constant DECIMAL20_8 <br/>
        ///   - Maximum Length: 24 <br/>
        /// <br/>
        /// </summary>
        public System.Double SumPOQ {
            get { return this.GetDouble(220); }
            set { this.Set(220, value); }
        }
    }
}

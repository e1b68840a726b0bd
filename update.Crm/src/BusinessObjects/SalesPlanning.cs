namespace update.Crm.BusinessObjects {
    using global::System;
    using global::System.CodeDom.Compiler;
    using global::System.Diagnostics.CodeAnalysis;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Extensions;
    using update.Lib.Contracts.Services;
    
    
    /// <summary>
    /// Provides access to the business logic and default values for the sales planning
    /// info area with id "P5".
    /// </summary>
    /// <remarks>
    /// This area is used to maintain sales plannings.
    /// </remarks>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage()]
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("P5")]
    public partial class SalesPlanning : BusinessObjectBase {
        
        public SalesPlanning() : base(BusinessObjectTools.GetInfoAreaService("P5")) {
        }
        
        public SalesPlanning(IServiceLocator services) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "P5"), (string)null) {
        }
        
        public SalesPlanning(IServiceLocator services, RecordId recordId) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "P5"), recordId) {
        }
        
        public SalesPlanning(IInfoAreaService infoArea, string defaultsName = null) : 
                base(infoArea, defaultsName) {
        }
        
        public SalesPlanning(IInfoAreaService infoArea, RecordId recordId) : 
                base(infoArea, recordId) {
        }
        
        public SalesPlanning(IBusinessObject bo) : 
                base(bo) {
        }
        
        public override IBusinessObject CreateInstance() {
            return new SalesPlanning(InfoArea, (string)null);
        }
        
        public short StatNo {
            get => this.GetInt16(0);
            set => this.Set(0, value);
        }
        
        public int SeqNo {
            get => this.GetInt32(1);
            set => this.Set(1, value);
        }
        
        public short CoGrp {
            get => this.GetInt16(2);
            set => this.Set(2, value);
        }
        
        public int CoNo {
            get => this.GetInt32(3);
            set => this.Set(3, value);
        }
        
        public int RepID {
            get => this.GetInt32(4);
            set => this.Set(4, value);
        }
        
        public int RepGrpID {
            get => this.GetInt32(5);
            set => this.Set(5, value);
        }
        
        public string Country {
            get => this.Get(6);
            set => this.Set(6, value);
        }
        
        public string Area {
            get => this.Get(7);
            set => this.Set(7, value);
        }
        
        public int TenantNo {
            get => this.GetInt32(4003);
            set => this.Set(4003, value);
        }
        
        public string AggregationType {
            get => this.Get(9);
            set => this.Set(9, value);
        }
        
        public long Aggregation1 {
            get => this.GetInt32(10);
            set => this.Set(10, (double)value);
        }
        
        public long Aggregation2 {
            get => this.GetInt32(11);
            set => this.Set(11, (double)value);
        }
        
        public long Aggregation3 {
            get => this.GetInt32(12);
            set => this.Set(12, (double)value);
        }
        
        public int FiscalYear {
            get => this.GetInt32(13);
            set => this.Set(13, value);
        }
        
        public string HierarchyLevel1 {
            get => this.Get(14);
            set => this.Set(14, value);
        }
        
        public string HierarchyLevel2 {
            get => this.Get(15);
            set => this.Set(15, value);
        }
        
        public string HierarchyLevel3 {
            get => this.Get(16);
            set => this.Set(16, value);
        }
        
        public string HierarchyLevel4 {
            get => this.Get(17);
            set => this.Set(17, value);
        }
        
        public string HierarchyLevel5 {
            get => this.Get(18);
            set => this.Set(18, value);
        }
        
        public string HierarchyLevel6 {
            get => this.Get(19);
            set => this.Set(19, value);
        }
        
        public string Currency {
            get => this.Get(4005);
            set => this.Set(4005, value);
        }
        
        public short SalesPlanningStatNo_Company {
            get => this.GetInt16(21);
            set => this.Set(21, value);
        }
        
        public int SalesPlanningSeqNo_Company {
            get => this.GetInt32(22);
            set => this.Set(22, value);
        }
        
        public short SalesPlanningStatNo_Rep {
            get => this.GetInt16(23);
            set => this.Set(23, value);
        }
        
        public int SalesPlanningSeqNo_Rep {
            get => this.GetInt32(24);
            set => this.Set(24, value);
        }
        
        public short SalesPlanningStatNo_Country {
            get => this.GetInt16(25);
            set => this.Set(25, value);
        }
        
        public int SalesPlanningSeqNo_Country {
            get => this.GetInt32(26);
            set => this.Set(26, value);
        }
        
        public short SalesPlanningStatNo_FiscalYear {
            get => this.GetInt16(27);
            set => this.Set(27, value);
        }
        
        public int SalesPlanningSeqNo_FiscalYear {
            get => this.GetInt32(28);
            set => this.Set(28, value);
        }
        
        public bool SumActual {
            get => this.GetBoolean(29);
            set => this.Set(29, value);
        }
        
        public bool SumPlanned {
            get => this.GetBoolean(30);
            set => this.Set(30, value);
        }
        
        public double PlannedTargetVal {
            get => this.GetDouble(31);
            set => this.Set(31, value);
        }
        
        public double PlannedTargetQty {
            get => this.GetDouble(32);
            set => this.Set(32, value);
        }
        
        public double ApproxVal {
            get => this.GetDouble(33);
            set => this.Set(33, value);
        }
        
        public double ApproxQty {
            get => this.GetDouble(34);
            set => this.Set(34, value);
        }
        
        public double ActualValY {
            get => this.GetDouble(35);
            set => this.Set(35, value);
        }
        
        public double ActualValHY1 {
            get => this.GetDouble(36);
            set => this.Set(36, value);
        }
        
        public double ActualValHY2 {
            get => this.GetDouble(37);
            set => this.Set(37, value);
        }
        
        public double ActualValQ1 {
            get => this.GetDouble(38);
            set => this.Set(38, value);
        }
        
        public double ActualValQ2 {
            get => this.GetDouble(39);
            set => this.Set(39, value);
        }
        
        public double ActualValQ3 {
            get => this.GetDouble(40);
            set => this.Set(40, value);
        }
        
        public double ActualValQ4 {
            get => this.GetDouble(41);
            set => this.Set(41, value);
        }
        
        public double ActualValM1 {
            get => this.GetDouble(42);
            set => this.Set(42, value);
        }
        
        public double ActualValM2 {
            get => this.GetDouble(43);
            set => this.Set(43, value);
        }
        
        public double ActualValM3 {
            get => this.GetDouble(44);
            set => this.Set(44, value);
        }
        
        public double ActualValM4 {
            get => this.GetDouble(45);
            set => this.Set(45, value);
        }
        
        public double ActualValM5 {
            get => this.GetDouble(46);
            set => this.Set(46, value);
        }
        
        public double ActualValM6 {
            get => this.GetDouble(47);
            set => this.Set(47, value);
        }
        
        public double ActualValM7 {
            get => this.GetDouble(48);
            set => this.Set(48, value);
        }
        
        public double ActualValM8 {
            get => this.GetDouble(49);
            set => this.Set(49, value);
        }
        
        public double ActualValM9 {
            get => this.GetDouble(50);
            set => this.Set(50, value);
        }
        
        public double ActualValM10 {
            get => this.GetDouble(51);
            set => this.Set(51, value);
        }
        
        public double ActualValM11 {
            get => this.GetDouble(52);
            set => this.Set(52, value);
        }
        
        public double ActualValM12 {
            get => this.GetDouble(53);
            set => this.Set(53, value);
        }
        
        public double ActualQtyY {
            get => this.GetDouble(54);
            set => this.Set(54, value);
        }
        
        public double ActualQtyHY1 {
            get => this.GetDouble(55);
            set => this.Set(55, value);
        }
        
        public double ActualQtyHY2 {
            get => this.GetDouble(56);
            set => this.Set(56, value);
        }
        
        public double ActualQtyQ1 {
            get => this.GetDouble(57);
            set => this.Set(57, value);
        }
        
        public double ActualQtyQ2 {
            get => this.GetDouble(58);
            set => this.Set(58, value);
        }
        
        public double ActualQtyQ3 {
            get => this.GetDouble(59);
            set => this.Set(59, value);
        }
        
        public double ActualQtyQ4 {
            get => this.GetDouble(60);
            set => this.Set(60, value);
        }
        
        public double ActualQtyM1 {
            get => this.GetDouble(61);
            set => this.Set(61, value);
        }
        
        public double ActualQtyM2 {
            get => this.GetDouble(62);
            set => this.Set(62, value);
        }
        
        public double ActualQtyM3 {
            get => this.GetDouble(63);
            set => this.Set(63, value);
        }
        
        public double ActualQtyM4 {
            get => this.GetDouble(64);
            set => this.Set(64, value);
        }
        
        public double ActualQtyM5 {
            get => this.GetDouble(65);
            set => this.Set(65, value);
        }
        
        public double ActualQtyM6 {
            get => this.GetDouble(66);
            set => this.Set(66, value);
        }
        
        public double ActualQtyM7 {
            get => this.GetDouble(67);
            set => this.Set(67, value);
        }
        
        public double ActualQtyM8 {
            get => this.GetDouble(68);
            set => this.Set(68, value);
        }
        
        public double ActualQtyM9 {
            get => this.GetDouble(69);
            set => this.Set(69, value);
        }
        
        public double ActualQtyM10 {
            get => this.GetDouble(70);
            set => this.Set(70, value);
        }
        
        public double ActualQtyM11 {
            get => this.GetDouble(71);
            set => this.Set(71, value);
        }
        
        public double ActualQtyM12 {
            get => this.GetDouble(72);
            set => this.Set(72, value);
        }
        
        public double PlannedValY {
            get => this.GetDouble(73);
            set => this.Set(73, value);
        }
        
        public double PlannedValHY1 {
            get => this.GetDouble(74);
            set => this.Set(74, value);
        }
        
        public double PlannedValHY2 {
            get => this.GetDouble(75);
            set => this.Set(75, value);
        }
        
        public double PlannedValQ1 {
            get => this.GetDouble(76);
            set => this.Set(76, value);
        }
        
        public double PlannedValQ2 {
            get => this.GetDouble(77);
            set => this.Set(77, value);
        }
        
        public double PlannedValQ3 {
            get => this.GetDouble(78);
            set => this.Set(78, value);
        }
        
        public double PlannedValQ4 {
            get => this.GetDouble(79);
            set => this.Set(79, value);
        }
        
        public double PlannedValM1 {
            get => this.GetDouble(80);
            set => this.Set(80, value);
        }
        
        public double PlannedValM2 {
            get => this.GetDouble(81);
            set => this.Set(81, value);
        }
        
        public double PlannedValM3 {
            get => this.GetDouble(82);
            set => this.Set(82, value);
        }
        
        public double PlannedValM4 {
            get => this.GetDouble(83);
            set => this.Set(83, value);
        }
        
        public double PlannedValM5 {
            get => this.GetDouble(84);
            set => this.Set(84, value);
        }
        
        public double PlannedValM6 {
            get => this.GetDouble(85);
            set => this.Set(85, value);
        }
        
        public double PlannedValM7 {
            get => this.GetDouble(86);
            set => this.Set(86, value);
        }
        
        public double PlannedValM8 {
            get => this.GetDouble(87);
            set => this.Set(87, value);
        }
        
        public double PlannedValM9 {
            get => this.GetDouble(88);
            set => this.Set(88, value);
        }
        
        public double PlannedValM10 {
            get => this.GetDouble(89);
            set => this.Set(89, value);
        }
        
        public double PlannedValM11 {
            get => this.GetDouble(90);
            set => this.Set(90, value);
        }
    }
}

using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;

namespace update.Crm.BusinessObjects {
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("P7")]
    public class SalesPlanningConfig2 : BusinessObjectBase {
        public SalesPlanningConfig2() : base (BusinessObjectTools.GetInfoAreaService("P7")) { }
        public SalesPlanningConfig2(IServiceLocator services) : this (BusinessObjectTools.GetInfoAreaService(services, "P7")) { }
        public SalesPlanningConfig2(IServiceLocator services, RecordId recordId) : this (BusinessObjectTools.GetInfoAreaService(services, "P7"), recordId) { }
        public SalesPlanningConfig2(IInfoAreaService infoArea, String defaultsName = null) : base(infoArea, defaultsName) { }
        public SalesPlanningConfig2(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
        public SalesPlanningConfig2(IBusinessObject bo) : base(bo) {}

        public override IBusinessObject CreateInstance() { return new SalesPlanningConfig2(InfoArea); }

        /// <summary>
        /// Counter
        /// </summary>
        public Int16 StatNo {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }
        /// <summary>
        /// Sequence number
        /// </summary>
        public Int32 SeqNo {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }
        /// <summary>
        /// Client
        /// </summary>
        public Int32 TenantNo {
            get { return this.GetInt32(4003); }
            set { this.Set(4003, value); }
        }
        /// <summary>
        /// Sales Rep
        /// </summary>
        public Int32 RepID {
            get { return this.GetInt32(3); }
            set { this.Set(3, value); }
        }
        /// <summary>
        /// Sales Rep Group
        /// </summary>
        public Int32 RepGrpID {
            get { return this.GetInt32(4); }
            set { this.Set(4, value); }
        }
        /// <summary>
        /// Country
        /// </summary>
        public String Country {
            get { return this.Get(5); }
            set { this.Set(5, value); }
        }
        /// <summary>
        /// Area
        /// </summary>
        public String Area {
            get { return this.Get(6); }
            set { this.Set(6, value); }
        }
        /// <summary>
        /// Level 1
        /// </summary>
        public String HierarchyLevel1 {
            get { return this.Get(7); }
            set { this.Set(7, value); }
        }
        /// <summary>
        /// Level 2
        /// </summary>
        public String HierarchyLevel2 {
            get { return this.Get(8); }
            set { this.Set(8, value); }
        }
        /// <summary>
        /// Level 3
        /// </summary>
        public String HierarchyLevel3 {
            get { return this.Get(9); }
            set { this.Set(9, value); }
        }
        /// <summary>
        /// Level 4
        /// </summary>
        public String HierarchyLevel4 {
            get { return this.Get(10); }
            set { this.Set(10, value); }
        }
        /// <summary>
        /// Level 5
        /// </summary>
        public String HierarchyLevel5 {
            get { return this.Get(11); }
            set { this.Set(11, value); }
        }
        /// <summary>
        /// Level 6
        /// </summary>
        public String HierarchyLevel6 {
            get { return this.Get(12); }
            set { this.Set(12, value); }
        }
        /// <summary>
        /// Planned growth
        /// </summary>
        public Double PlannedGrowth {
            get { return this.GetPercent(13); }
            set { this.Set(13, value); }
        }
        /// <summary>
        /// M1 %
        /// </summary>
        public Double DistributionM1 {
            get { return this.GetPercent(14); }
            set { this.Set(14, value); }
        }
        /// <summary>
        /// M2 %
        /// </summary>
        public Double DistributionM2 {
            get { return this.GetPercent(15); }
            set { this.Set(15, value); }
        }
        /// <summary>
        /// M3 %
        /// </summary>
        public Double DistributionM3 {
            get { return this.GetPercent(16); }
            set { this.Set(16, value); }
        }
        /// <summary>
        /// M4%
        /// </summary>
        public Double DistributionM4 {
            get { return this.GetPercent(17); }
            set { this.Set(17, value); }
        }
        /// <summary>
        /// M5 %
        /// </summary>
        public Double DistributionM5 {
            get { return this.GetPercent(18); }
            set { this.Set(18, value); }
        }
        /// <summary>
        /// M6 %
        /// </summary>
        public Double DistributionM6 {
            get { return this.GetPercent(19); }
            set { this.Set(19, value); }
        }
        /// <summary>
        /// M7 %
        /// </summary>
        public Double DistributionM7 {
            get { return this.GetPercent(20); }
            set { this.Set(20, value); }
        }
        /// <summary>
        /// M8 %
        /// </summary>
        public Double DistributionM8 {
            get { return this.GetPercent(21); }
            set { this.Set(21, value); }
        }
        /// <summary>
        /// M9 %
        /// </summary>
        public Double DistributionM9 {
            get { return this.GetPercent(22); }
            set { this.Set(22, value); }
        }
        /// <summary>
        /// M10 %
        /// </summary>
        public Double DistributionM10 {
            get { return this.GetPercent(23); }
            set { this.Set(23, value); }
        }
        /// <summary>
        /// M11 %
        /// </summary>
        public Double DistributionM11 {
            get { return this.GetPercent(24); }
            set { this.Set(24, value); }
        }
        /// <summary>
        /// M12 %
        /// </summary>
        public Double DistributionM12 {
            get { return this.GetPercent(25); }
            set { this.Set(25, value); }
        }
        /// <summary>
        /// Equal distribution
        /// </summary>
        public Boolean EqualDistribution {
            get { return this.GetBoolean(26); }
            set { this.Set(26, value); }
        }
        /// <summary>
        /// Sales representative
        /// </summary>
        public String Rep {
            get { return this.Get(27); }
            set { this.Set(27, value); }
        }
        /// <summary>
        /// Sales representative group
        /// </summary>
        public String RepGrp {
            get { return this.Get(28); }
            set { this.Set(28, value); }
        }
        /// <summary>
        /// Created on
        /// </summary>
        public DateTime New {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }
        /// <summary>
        /// Changed on
        /// </summary>
        public DateTime Upd {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }
        /// <summary>
        /// Delete Indicator
        /// </summary>
        public Boolean DelCd {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }
        /// <summary>
        /// Reason for action
        /// </summary>
        public Int16 Astnr {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }
        /// <summary>
        /// Mark for Deletion
        /// </summary>
        public Boolean CmCd {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }
        /// <summary>
        /// Created at
        /// </summary>
        public TimeSpan NewTime {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }
        /// <summary>
        /// Changed at
        /// </summary>
        public TimeSpan UpdTime {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }
}

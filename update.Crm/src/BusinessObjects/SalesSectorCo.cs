using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;

namespace update.Crm.BusinessObjects {
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("VF", Vertical = VerticalType.CrmNet)]
    [BusinessObject("VF", Vertical = VerticalType.Net)]
    public class SalesSectorCo : BusinessObjectBase {
        public SalesSectorCo() : base (BusinessObjectTools.GetInfoAreaService("VF")) { }
        public SalesSectorCo(IServiceLocator services) : this (BusinessObjectTools.GetInfoAreaService(services, "VF")) { }
        public SalesSectorCo(IServiceLocator services, RecordId recordId) : this (BusinessObjectTools.GetInfoAreaService(services, "VF"), recordId) { }
        public SalesSectorCo(IInfoAreaService infoArea, String defaultsName = null) : base(infoArea, defaultsName) { }
        public SalesSectorCo(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
        public SalesSectorCo(IBusinessObject bo) : base(bo) {}

        public override IBusinessObject CreateInstance() { return new SalesSectorCo(InfoArea); }

        /// <summary>
        /// Sales Scenario
        /// </summary>
        public Int16 CoGrp {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }
        /// <summary>
        /// Sequential number of the condition
        /// </summary>
        public Int32 CoNo {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }
        /// <summary>
        /// Sales organization
        /// </summary>
        public String SalesOrg {
            get { return this.Get(2); }
            set { this.Set(2, value); }
        }
        /// <summary>
        /// Distribution channel
        /// </summary>
        public String SalesChannel {
            get { return this.Get(3); }
            set { this.Set(3, value); }
        }
        /// <summary>
        /// Branch
        /// </summary>
        public String Branch {
            get { return this.Get(4); }
            set { this.Set(4, value); }
        }
        /// <summary>
        /// Counter
        /// </summary>
        public Int16 StatNo {
            get { return this.GetInt16(5); }
            set { this.Set(5, value); }
        }
        /// <summary>
        /// Sequence number
        /// </summary>
        public Int32 SeqNo {
            get { return this.GetInt32(6); }
            set { this.Set(6, value); }
        }
        public String Area {
            get { return this.Get(7); }
            set { this.Set(7, value); }
        }
        /// <summary>
        /// Short Description Of Delivery Condition
        /// </summary>
        public String DelivCond1 {
            get { return this.Get(9); }
            set { this.Set(9, value); }
        }
        /// <summary>
        /// Short Description Of Delivery Condition Key
        /// </summary>
        public String DelivCond2 {
            get { return this.Get(10); }
            set { this.Set(10, value); }
        }
        /// <summary>
        /// Partial delivery
        /// </summary>
        public Boolean PartialDeliv {
            get { return this.GetBoolean(12); }
            set { this.Set(12, value); }
        }
        /// <summary>
        /// Dispatch conditions
        /// </summary>
        public String DispatchCondition {
            get { return this.Get(13); }
            set { this.Set(13, value); }
        }
        /// <summary>
        /// Currency Code
        /// </summary>
        public String Currency {
            get { return this.Get(4005); }
            set { this.Set(4005, value); }
        }
        /// <summary>
        /// Sales Representative
        /// </summary>
        public Int32 SalesRepID {
            get { return this.GetInt32(15); }
            set { this.Set(15, value); }
        }
        /// <summary>
        /// Sales Sector Name
        /// </summary>
        public String SalesSectorCoName {
            get { return this.Get(16); }
            set { this.Set(16, value); }
        }
        /// <summary>
        /// Document3
        /// </summary>
        public String Document1 {
            get { return this.Get(17); }
            set { this.Set(17, value); }
        }
        /// <summary>
        /// Document 1
        /// </summary>
        public String Document2 {
            get { return this.Get(18); }
            set { this.Set(18, value); }
        }
        public String MatchupStatus {
            get { return this.Get(19); }
            set { this.Set(19, value); }
        }
        /// <summary>
        /// Date
        /// </summary>
        public DateTime MatchupDate {
            get { return this.GetDate(20); }
            set { this.Set(20, value); }
        }
        /// <summary>
        /// Time
        /// </summary>
        public TimeSpan MatchupTime {
            get { return this.GetTime(21); }
            set { this.Set(21, value); }
        }
        /// <summary>
        /// Matchup mode
        /// </summary>
        public String MatchupMode {
            get { return this.Get(22); }
            set { this.Set(22, value); }
        }
        /// <summary>
        /// Document text
        /// </summary>
        public String Text {
            get { return this.Get(23); }
            set { this.Set(23, value); }
        }
        /// <summary>
        /// free K
        /// </summary>
        public String FreeK1 {
            get { return this.Get(24); }
            set { this.Set(24, value); }
        }
        /// <summary>
        /// free K
        /// </summary>
        public String FreeK2 {
            get { return this.Get(25); }
            set { this.Set(25, value); }
        }
        /// <summary>
        /// free K
        /// </summary>
        public String FreeK3 {
            get { return this.Get(26); }
            set { this.Set(26, value); }
        }
        /// <summary>
        /// free K
        /// </summary>
        public String FreeK4 {
            get { return this.Get(27); }
            set { this.Set(27, value); }
        }
        /// <summary>
        /// free K
        /// </summary>
        public String FreeK5 {
            get { return this.Get(28); }
            set { this.Set(28, value); }
        }
        /// <summary>
        /// free Char
        /// </summary>
        public String FreeC1 {
            get { return this.Get(29); }
            set { this.Set(29, value); }
        }
        /// <summary>
        /// free Char
        /// </summary>
        public String FreeC2 {
            get { return this.Get(30); }
            set { this.Set(30, value); }
        }
        /// <summary>
        /// free Char
        /// </summary>
        public String FreeC3 {
            get { return this.Get(31); }
            set { this.Set(31, value); }
        }
        /// <summary>
        /// free Char
        /// </summary>
        public String FreeC4 {
            get { return this.Get(32); }
            set { this.Set(32, value); }
        }
        /// <summary>
        /// free Char
        /// </summary>
        public String FreeC5 {
            get { return this.Get(33); }
            set { this.Set(33, value); }
        }
        /// <summary>
        /// free N
        /// </summary>
        public Int32 FreeN1 {
            get { return this.GetInt32(34); }
            set { this.Set(34, value); }
        }
        /// <summary>
        /// free N
        /// </summary>
        public Int32 FreeN2 {
            get { return this.GetInt32(35); }
            set { this.Set(35, value); }
        }
        /// <summary>
        /// free N
        /// </summary>
        public Int32 FreeN3 {
            get { return this.GetInt32(36); }
            set { this.Set(36, value); }
        }
        /// <summary>
        /// free N
        /// </summary>
        public Int32 FreeN4 {
            get { return this.GetInt32(37); }
            set { this.Set(37, value); }
        }
        /// <summary>
        /// free N
        /// </summary>
        public Int32 FreeN5 {
            get { return this.GetInt32(38); }
            set { this.Set(38, value); }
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
        /// Sales representative Group ID
        /// </summary>
        public Int32 SalesRepGrpID {
            get { return this.GetInt32(44); }
            set { this.Set(44, value); }
        }
        /// <summary>
        /// Sales representative name
        /// </summary>
        public String SalesRep {
            get { return this.Get(45); }
            set { this.Set(45, value); }
        }
        /// <summary>
        /// Sales representative group name
        /// </summary>
        public String SalesRepGrp {
            get { return this.Get(46); }
            set { this.Set(46, value); }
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

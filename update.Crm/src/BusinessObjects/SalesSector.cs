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
    [BusinessObject("VB", Vertical = VerticalType.CrmNet)]
    [BusinessObject("VB", Vertical = VerticalType.Net)]
    public class SalesSector : BusinessObjectBase {
        public SalesSector() : base (BusinessObjectTools.GetInfoAreaService("VB")) { }
        public SalesSector(IServiceLocator services) : this (BusinessObjectTools.GetInfoAreaService(services, "VB")) { }
        public SalesSector(IServiceLocator services, RecordId recordId) : this (BusinessObjectTools.GetInfoAreaService(services, "VB"), recordId) { }
        public SalesSector(IInfoAreaService infoArea, String defaultsName = null) : base(infoArea, defaultsName) { }
        public SalesSector(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
        public SalesSector(IBusinessObject bo) : base(bo) {}

        public override IBusinessObject CreateInstance() { return new SalesSector(InfoArea); }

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
        /// Distribution channel
        /// </summary>
        public String SalesChannelCo {
            get { return this.Get(5); }
            set { this.Set(5, value); }
        }
        /// <summary>
        /// Branch
        /// </summary>
        public String BranchCo {
            get { return this.Get(6); }
            set { this.Set(6, value); }
        }
        /// <summary>
        /// Distribution channel
        /// </summary>
        public String SalesChannelPrice {
            get { return this.Get(7); }
            set { this.Set(7, value); }
        }
        /// <summary>
        /// Branch
        /// </summary>
        public String BranchPrice {
            get { return this.Get(8); }
            set { this.Set(8, value); }
        }
        /// <summary>
        /// Sales Sector name
        /// </summary>
        public String SalesSectorName {
            get { return this.Get(9); }
            set { this.Set(9, value); }
        }
        /// <summary>
        /// Document 3
        /// </summary>
        public String Document1 {
            get { return this.Get(10); }
            set { this.Set(10, value); }
        }
        /// <summary>
        /// Document1
        /// </summary>
        public String Document2 {
            get { return this.Get(11); }
            set { this.Set(11, value); }
        }
        /// <summary>
        /// status
        /// </summary>
        public String MatchupStatus {
            get { return this.Get(12); }
            set { this.Set(12, value); }
        }
        /// <summary>
        /// Date
        /// </summary>
        public DateTime MatchupDate {
            get { return this.GetDate(13); }
            set { this.Set(13, value); }
        }
        /// <summary>
        /// Time
        /// </summary>
        public TimeSpan MatchupTime {
            get { return this.GetTime(14); }
            set { this.Set(14, value); }
        }
        /// <summary>
        /// Matchup mode
        /// </summary>
        public String MatchupMode {
            get { return this.Get(15); }
            set { this.Set(15, value); }
        }
        /// <summary>
        /// Document text
        /// </summary>
        public String Text {
            get { return this.Get(16); }
            set { this.Set(16, value); }
        }
        /// <summary>
        /// free K
        /// </summary>
        public String FreeK1 {
            get { return this.Get(17); }
            set { this.Set(17, value); }
        }
        /// <summary>
        /// free K
        /// </summary>
        public String FreeK2 {
            get { return this.Get(18); }
            set { this.Set(18, value); }
        }
        /// <summary>
        /// free K
        /// </summary>
        public String FreeK3 {
            get { return this.Get(19); }
            set { this.Set(19, value); }
        }
        /// <summary>
        /// free K
        /// </summary>
        public String FreeK4 {
            get { return this.Get(20); }
            set { this.Set(20, value); }
        }
        /// <summary>
        /// free K
        /// </summary>
        public String FreeK5 {
            get { return this.Get(21); }
            set { this.Set(21, value); }
        }
        /// <summary>
        /// free Char
        /// </summary>
        public String FreeC1 {
            get { return this.Get(22); }
            set { this.Set(22, value); }
        }
        /// <summary>
        /// free Char
        /// </summary>
        public String FreeC2 {
            get { return this.Get(23); }
            set { this.Set(23, value); }
        }
        /// <summary>
        /// free Char
        /// </summary>
        public String FreeC3 {
            get { return this.Get(24); }
            set { this.Set(24, value); }
        }
        /// <summary>
        /// free Char
        /// </summary>
        public String FreeC4 {
            get { return this.Get(25); }
            set { this.Set(25, value); }
        }
        /// <summary>
        /// free Char
        /// </summary>
        public String FreeC5 {
            get { return this.Get(26); }
            set { this.Set(26, value); }
        }
        /// <summary>
        /// free N
        /// </summary>
        public Int32 FreeN1 {
            get { return this.GetInt32(27); }
            set { this.Set(27, value); }
        }
        /// <summary>
        /// free N
        /// </summary>
        public Int32 FreeN2 {
            get { return this.GetInt32(28); }
            set { this.Set(28, value); }
        }
        /// <summary>
        /// free N
        /// </summary>
        public Int32 FreeN3 {
            get { return this.GetInt32(29); }
            set { this.Set(29, value); }
        }
        /// <summary>
        /// free N
        /// </summary>
        public Int32 FreeN4 {
            get { return this.GetInt32(30); }
            set { this.Set(30, value); }
        }
        /// <summary>
        /// free N
        /// </summary>
        public Int32 FreeN5 {
            get { return this.GetInt32(31); }
            set { this.Set(31, value); }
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

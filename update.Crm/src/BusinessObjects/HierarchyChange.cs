using System;
using update.Lib.Contracts.Services;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Crm.Contracts;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.BusinessObjects {
	/// <summary>Hierarchy changes</summary>
	[BusinessObject("05")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	public class HierarchyChange : BusinessObjectBase {
		public HierarchyChange() : base(BusinessObjectTools.GetInfoAreaService("05")) { }
		public HierarchyChange(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "05"), (string)null) { }
		public HierarchyChange(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "05"), recordId) { }
		public HierarchyChange(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
		public HierarchyChange(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
		public HierarchyChange(IBusinessObject bo) : base(bo) { }
		public override IBusinessObject CreateInstance() { return new HierarchyChange(InfoArea, (string)null); }
		/// <summary>Status No</summary>
		public short StatNo { get { return this.GetInt16(0); } set { this.Set(0, value); } }
		/// <summary>Seq. No</summary>
		public int SeqNo { get { return this.GetInt32(1, 0); } set { this.Set(1, value); } }
		/// <summary>Sales Rep</summary>
		public int RepID { get { return this.GetInt32(2, 0); } set { this.Set(2, value); } }
		public string Rep { get { return Get(3); } set { Set(3, value); } }
		/// <summary>ID of Superior</summary>
		public int OldSuperiorID { get { return this.GetInt32(4, 0); } set { this.Set(4, value); } }
		/// <summary>Superior</summary>
		public string OldSuperior { get { return Get(5); } set { Set(5, value); } }
		/// <summary>Superior ID</summary>
		public int SuperiorID { get { return this.GetInt32(6, 0); } set { this.Set(6, value); } }
		public string Superior { get { return Get(7); } set { Set(7, value); } }
		/// <summary>Sales Reorg. Number</summary>
		public string OldHierarchyCode { get { return Get(8); } set { Set(8, value); } }
		/// <summary>Sales Reorg. Number</summary>
		public string HierarchyCode { get { return Get(9); } set { Set(9, value); } }
		/// <summary>Due date</summary>
		public DateTime DueDate { get { return this.GetDate(10); } set { this.Set(10, value); } }
		public TimeSpan DueTime { get { return this.GetTime(11); } set { this.Set(11, value); } }
		/// <summary>Last changes by stat.</summary>
		public short ProcessedByStatNo { get { return this.GetInt16(12); } set { this.Set(12, value); } }
		/// <summary>Last changes by emp.</summary>
		public int ProcessedByRepID { get { return this.GetInt32(13, 0); } set { this.Set(13, value); } }
		public string ProcessedByStation { get { return Get(14); } set { Set(14, value); } }
		public string ProcessedByRep { get { return Get(15); } set { Set(15, value); } }
		/// <summary>Completion date</summary>
		public DateTime CompletionDate { get { return this.GetDate(16); } set { this.Set(16, value); } }
		public TimeSpan CompletionTime { get { return this.GetTime(17); } set { this.Set(17, value); } }
		public bool InProgress { get { return this.GetBoolean(18); } set { this.Set(18, value); } }
		public int ErrorCode { get { return this.GetInt32(19, 0); } set { this.Set(19, value); } }
		public int TenantNo { get { return this.GetInt32(4003, 0); } set { this.Set(4003, value); } }
		/// <summary>New on</summary>
		public DateTime New { get { return this.GetDate(4010); } set { this.Set(4010, value); } }
		/// <summary>Modified on</summary>
		public DateTime Upd { get { return this.GetDate(4011); } set { this.Set(4011, value); } }
		/// <summary>Del flag. (del.=true)</summary>
		public bool DelCd { get { return this.GetBoolean(4013); } set { this.Set(4013, value); } }
		/// <summary>Nm as Number</summary>
		public short Astnr { get { return this.GetInt16(4012); } set { this.Set(4012, value); } }
		/// <summary>Flag Complete</summary>
		public bool CmCd { get { return this.GetBoolean(4014); } set { this.Set(4014, value); } }
		/// <summary>New at</summary>
		public TimeSpan NewTime { get { return this.GetTime(4015); } set { this.Set(4015, value); } }
		/// <summary>Modified now</summary>
		public TimeSpan UpdTime { get { return this.GetTime(4016); } set { this.Set(4016, value); } }
	}
}

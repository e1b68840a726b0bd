using System;
using update.Lib.Contracts.Services;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Crm.Contracts;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.BusinessObjects {
	/// <summary>Hit statistics</summary>
	[BusinessObject("I8")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	public class HitStatistics : BusinessObjectBase {
		public HitStatistics() : base(BusinessObjectTools.GetInfoAreaService("I8")) { }
		public HitStatistics(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "I8"), (string)null) { }
		public HitStatistics(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "I8"), recordId) { }
		public HitStatistics(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
		public HitStatistics(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
		public HitStatistics(IBusinessObject bo) : base(bo) { }
		public override IBusinessObject CreateInstance() { return new HitStatistics(InfoArea, (string)null); }
		/// <summary>GrpNo</summary>
		public short CoGrp { get { return this.GetInt16(0); } set { this.Set(0, value); } }
		/// <summary>No</summary>
		public int CoNo { get { return this.GetInt32(1, 0); } set { this.Set(1, value); } }
		/// <summary>GrpNo</summary>
		public short PeGrp { get { return this.GetInt16(2); } set { this.Set(2, value); } }
		/// <summary>No</summary>
		public int PeNo { get { return this.GetInt32(3, 0); } set { this.Set(3, value); } }
		/// <summary>Status No</summary>
		public short ProspectStatNo { get { return this.GetInt16(4); } set { this.Set(4, value); } }
		/// <summary>Seq. No</summary>
		public int ProspectSeqNo { get { return this.GetInt32(5, 0); } set { this.Set(5, value); } }
		/// <summary>Status No</summary>
		public short StatNo { get { return this.GetInt16(6); } set { this.Set(6, value); } }
		/// <summary>Seq. No</summary>
		public int SeqNo { get { return this.GetInt32(7, 0); } set { this.Set(7, value); } }
		/// <summary>Number of Logins</summary>
		public int NoLogins { get { return this.GetInt32(10, 0); } set { this.Set(10, value); } }
		/// <summary>Last login on</summary>
		public DateTime LastLogin { get { return this.GetDate(11); } set { this.Set(11, value); } }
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

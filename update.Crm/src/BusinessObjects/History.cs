using System;
using update.Lib.Contracts.Services;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Crm.Contracts;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.BusinessObjects {
	/// <summary>History links</summary>
	[BusinessObject("H0")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	public class History : BusinessObjectBase {
		public History() : base(BusinessObjectTools.GetInfoAreaService("H0")) { }
		public History(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "H0"), (string)null) { }
		public History(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "H0"), recordId) { }
		public History(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
		public History(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
		public History(IBusinessObject bo) : base(bo) { }
		public override IBusinessObject CreateInstance() { return new History(InfoArea, (string)null); }
		/// <summary>Status No</summary>
		public short StatNo { get { return this.GetInt16(0); } set { this.Set(0, value); } }
		/// <summary>Seq. No</summary>
		public int SeqNo { get { return this.GetInt32(1, 0); } set { this.Set(1, value); } }
		/// <summary>Link Type</summary>
		public string LinkType { get { return Get(4006); } set { Set(4006, value); } }
		/// <summary>Link Status No</summary>
		public short LinkStatNo { get { return this.GetInt16(4007); }  set { this.Set(4007, value); } }
		/// <summary>Link Sec. No</summary>
		public int LinkSeqNo { get { return this.GetInt32(4008, 0); } set { this.Set(4008, value); } }
		/// <summary>Creation date</summary>
		public long CreateDate { get { return this.GetInt32(5, 0); } set { this.Set(5, value); } }
		/// <summary>Date of last modification</summary>
		public long UpdateDate { get { return this.GetInt32(6, 0); } set { this.Set(6, value); } }
		/// <summary>Date of deletion</summary>
		public long DeleteDate { get { return this.GetInt32(7, 0); } set { this.Set(7, value); } }
		/// <summary>Anzahl Änderungen</summary>
		public int Count { get { return this.GetInt32(8, 0); } set { this.Set(8, value); } }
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
		/// <summary>Index</summary>
		public string Index { get { return Get(14); } set { Set(14, value); } }
		/// <summary>Modification StatNo.</summary>
		public string ModificationStatNo { get { return Get(15); } set { Set(15, value); } }
		/// <summary>Date of modification</summary>
		public string ModificationDate { get { return Get(16); } set { Set(16, value); } }
		/// <summary>Time of modification</summary>
		public string ModificationTime { get { return Get(17); } set { Set(17, value); } }
		/// <summary>Employee  ID</summary>
		public string RepID { get { return Get(18); } set { Set(18, value); } }
		/// <summary>Employee</summary>
		public string Rep { get { return Get(19); } set { Set(19, value); } }
		/// <summary>Win User Name</summary>
		public string WinUserName { get { return Get(20); } set { Set(20, value); } }
		/// <summary>Computer Name</summary>
		public string ComputerName { get { return Get(21); } set { Set(21, value); } }
		/// <summary>Version</summary>
		public string Version { get { return Get(22); } set { Set(22, value); } }
		/// <summary>Module</summary>
		public string Module { get { return Get(23); } set { Set(23, value); } }
		/// <summary>Field ID</summary>
		public string FieldId { get { return Get(24); } set { Set(24, value); } }
		/// <summary>Field name</summary>
		public string FieldName { get { return Get(25); } set { Set(25, value); } }
		/// <summary>Old value</summary>
		public string OldValue { get { return Get(26); } set { Set(26, value); } }
		/// <summary>New value</summary>
		public string NewValue { get { return Get(27); } set { Set(27, value); } }
		/// <summary>Time Zone</summary>
		public string Timezone { get { return Get(28); } set { Set(28, value); } }
		/// <summary>New at</summary>
		public TimeSpan NewTime { get { return this.GetTime(4015); } set { this.Set(4015, value); } }
		/// <summary>Modified now</summary>
		public TimeSpan UpdTime { get { return this.GetTime(4016); } set { this.Set(4016, value); } }
	}
}

namespace update.Crm.BusinessObjects {
	using System;
	using System.CodeDom.Compiler;
	using update.Crm;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Extensions;
	using update.Lib.Contracts.Services;
	
	/// <summary>
	///  AI
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[BusinessObject("AI")]
	public class ActivityRep : BusinessObjectBase {
		public ActivityRep() : base(BusinessObjectTools.GetInfoAreaService("AI")) { }
		public ActivityRep(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "AI")) { }
		public ActivityRep(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "AI"), recordId) { }
		public ActivityRep(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
		public ActivityRep(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
		public ActivityRep(IBusinessObject bo) : base(bo) { }
		public override IBusinessObject CreateInstance() { return new ActivityRep(this.InfoArea); }
		
		/// <summary>
		/// ActStatNo
		/// Size: 5
		/// </summary>
		public short ActivityStatNo {
			get {
				return this.GetInt16(0);
			}
			set {
				this.Set(0, value);
			}
		}
		
		/// <summary>
		/// SeqNo1
		/// Size: 10, Dec: 0
		/// </summary>
		public int ActivitySeqNo {
			get {
				return this.GetInt32(1);
			}
			set {
				this.Set(1, value);
			}
		}
		
		/// <summary>
		/// StatNo
		/// Size: 5
		/// </summary>
		public short StatNo {
			get {
				return this.GetInt16(2);
			}
			set {
				this.Set(2, value);
			}
		}
		
		/// <summary>
		/// SeqNo
		/// Size: 10, Dec: 0
		/// </summary>
		public int SeqNo {
			get {
				return this.GetInt32(3);
			}
			set {
				this.Set(3, value);
			}
		}
		
		/// <summary>
		/// RepID
		/// Size: 10, Dec: 0
		/// </summary>
		public int RepID {
			get {
				return this.GetInt32(4);
			}
			set {
				this.Set(4, value);
			}
		}
		
		/// <summary>
		/// RepGrpID
		/// Size: 10, Dec: 0
		/// </summary>
		public int RepGrpID {
			get {
				return this.GetInt32(5);
			}
			set {
				this.Set(5, value);
			}
		}
		
		/// <summary>
		/// Result
		/// Size: 50
		/// </summary>
		public string ActStatus {
			get {
				return this.Get(6);
			}
			set {
				this.Set(6, value);
			}
		}
		
		/// <summary>
		/// In progress
		/// </summary>
		public bool InProcess {
			get {
				return this.GetBoolean(7);
			}
			set {
				this.Set(7, value);
			}
		}
		
		/// <summary>
		/// Role
		/// Size: 30
		/// </summary>
		public string ActUserRole {
			get {
				return this.Get(8);
			}
			set {
				this.Set(8, value);
			}
		}
		
		/// <summary>
		/// Telephone
		/// </summary>
		public bool Tel {
			get {
				return this.GetBoolean(9);
			}
			set {
				this.Set(9, value);
			}
		}
		
		/// <summary>
		/// E-mail
		/// </summary>
		[BusinessObjectField("E-mail")]
		public bool Email {
			get {
				return this.GetBoolean(10);
			}
			set {
				this.Set(10, value);
			}
		}
		
		/// <summary>
		/// Target group
		/// </summary>
		public bool TargetGroup {
			get {
				return this.GetBoolean(11);
			}
			set {
				this.Set(11, value);
			}
		}
		
		/// <summary>
		/// FreeFieldC1
		/// Size: 35
		/// </summary>
		public string FreeC1 {
			get {
				return this.Get(12);
			}
			set {
				this.Set(12, value);
			}
		}
		
		/// <summary>
		/// FreeFieldC2
		/// Size: 50
		/// </summary>
		public string FreeC2 {
			get {
				return this.Get(13);
			}
			set {
				this.Set(13, value);
			}
		}
		
		/// <summary>
		/// FreeFieldC3
		/// Size: 50
		/// </summary>
		public string FreeC3 {
			get {
				return this.Get(14);
			}
			set {
				this.Set(14, value);
			}
		}
		
		/// <summary>
		/// FreeFieldN1
		/// Size: 10, Dec: 0
		/// </summary>
		public int FreeN1 {
			get {
				return this.GetInt32(15);
			}
			set {
				this.Set(15, value);
			}
		}
		
		/// <summary>
		/// FreeFieldN2
		/// Size: 10, Dec: 0
		/// </summary>
		public int FreeN2 {
			get {
				return this.GetInt32(16);
			}
			set {
				this.Set(16, value);
			}
		}
		
		/// <summary>
		/// FreeFieldN3
		/// Size: 10, Dec: 0
		/// </summary>
		public int FreeN3 {
			get {
				return this.GetInt32(17);
			}
			set {
				this.Set(17, value);
			}
		}
		
		/// <summary>
		/// FreeFieldD1
		/// </summary>
		public DateTime FreeD1 {
			get {
				return this.GetDate(18);
			}
			set {
				this.Set(18, value);
			}
		}
		
		/// <summary>
		/// FreeFieldD2
		/// </summary>
		public DateTime FreeD2 {
			get {
				return this.GetDate(19);
			}
			set {
				this.Set(19, value);
			}
		}
		
		/// <summary>
		/// FreeFieldD3
		/// </summary>
		public DateTime FreeD3 {
			get {
				return this.GetDate(20);
			}
			set {
				this.Set(20, value);
			}
		}
		
		/// <summary>
		/// FreeFieldL1
		/// </summary>
		public bool FreeL1 {
			get {
				return this.GetBoolean(21);
			}
			set {
				this.Set(21, value);
			}
		}
		
		/// <summary>
		/// FreeFieldL2
		/// </summary>
		public bool FreeL2 {
			get {
				return this.GetBoolean(22);
			}
			set {
				this.Set(22, value);
			}
		}
		
		/// <summary>
		/// FreeFieldL3
		/// </summary>
		public bool FreeL3 {
			get {
				return this.GetBoolean(23);
			}
			set {
				this.Set(23, value);
			}
		}
		
		/// <summary>
		/// FreeFieldDec1
		/// Size: 14, Dec: 3
		/// </summary>
		public double FreeDec1 {
			get {
				return this.GetDouble(24);
			}
			set {
				this.Set(24, value);
			}
		}
		
		/// <summary>
		/// FreeFieldDec2
		/// Size: 14, Dec: 3
		/// </summary>
		public double FreeDec2 {
			get {
				return this.GetDouble(25);
			}
			set {
				this.Set(25, value);
			}
		}
		
		/// <summary>
		/// FreeFieldDec3
		/// Size: 14, Dec: 3
		/// </summary>
		public double FreeDec3 {
			get {
				return this.GetDouble(26);
			}
			set {
				this.Set(26, value);
			}
		}
		
		/// <summary>
		/// Employee name
		/// Size: 30
		/// </summary>
		public string Rep {
			get {
				return this.Get(27);
			}
			set {
				this.Set(27, value);
			}
		}
		
		/// <summary>
		/// User Group
		/// Size: 10
		/// </summary>
		public string RepGrp {
			get {
				return this.Get(28);
			}
			set {
				this.Set(28, value);
			}
		}
		
		/// <summary>
		/// Cx
		/// </summary>
		public DateTime New {
			get {
				return this.GetDate(4010);
			}
			set {
				this.Set(4010, value);
			}
		}
		
		/// <summary>
		/// Mx
		/// </summary>
		public DateTime Upd {
			get {
				return this.GetDate(4011);
			}
			set {
				this.Set(4011, value);
			}
		}
		
		/// <summary>
		/// X
		/// </summary>
		public bool DelCd {
			get {
				return this.GetBoolean(4013);
			}
			set {
				this.Set(4013, value);
			}
		}
		
		/// <summary>
		/// K
		/// Size: 5
		/// </summary>
		public short Astnr {
			get {
				return this.GetInt16(4012);
			}
			set {
				this.Set(4012, value);
			}
		}
		
		/// <summary>
		/// B
		/// </summary>
		public bool CmCd {
			get {
				return this.GetBoolean(4014);
			}
			set {
				this.Set(4014, value);
			}
		}
		
		/// <summary>
		/// Cx
		/// </summary>
		public TimeSpan NewTime {
			get {
				return this.GetTime(4015);
			}
			set {
				this.Set(4015, value);
			}
		}
		
		/// <summary>
		/// Mx
		/// </summary>
		public TimeSpan UpdTime {
			get {
				return this.GetTime(4016);
			}
			set {
				this.Set(4016, value);
			}
		}
	}
}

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
	///  AO
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[BusinessObject("AO")]
	public class ActivityProtocol : BusinessObjectBase {
		public ActivityProtocol() : base(BusinessObjectTools.GetInfoAreaService("AO")) { }
		public ActivityProtocol(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "AO")) { }
		public ActivityProtocol(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "AO"), recordId) { }
		public ActivityProtocol(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
		public ActivityProtocol(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
		public ActivityProtocol(IBusinessObject bo) : base(bo) { }
		public override IBusinessObject CreateInstance() { return new ActivityProtocol(this.InfoArea); }
		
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
		/// Cx
		/// </summary>
		public DateTime Date {
			get {
				return this.GetDate(4);
			}
			set {
				this.Set(4, value);
			}
		}
		
		/// <summary>
		/// Hx
		/// </summary>
		public TimeSpan Time {
			get {
				return this.GetTime(5);
			}
			set {
				this.Set(5, value);
			}
		}
		
		/// <summary>
		/// Autostart
		/// </summary>
		public bool AutoStart {
			get {
				return this.GetBoolean(6);
			}
			set {
				this.Set(6, value);
			}
		}
		
		/// <summary>
		/// Processname
		/// Size: 60
		/// </summary>
		public string Process {
			get {
				return this.Get(7);
			}
			set {
				this.Set(7, value);
			}
		}
		
		/// <summary>
		/// Number in selection
		/// Size: 10, Dec: 0
		/// </summary>
		public int PackageNo {
			get {
				return this.GetInt32(8);
			}
			set {
				this.Set(8, value);
			}
		}
		
		/// <summary>
		/// Result
		/// Size: 50
		/// </summary>
		public string Status {
			get {
				return this.Get(9);
			}
			set {
				this.Set(9, value);
			}
		}
		
		/// <summary>
		/// Serious error
		/// Size: 10, Dec: 0
		/// </summary>
		public int ErrorNo {
			get {
				return this.GetInt32(10);
			}
			set {
				this.Set(10, value);
			}
		}
		
		/// <summary>
		/// Error messages
		/// Size: 250
		/// </summary>
		public string Error {
			get {
				return this.Get(11);
			}
			set {
				this.Set(11, value);
			}
		}
		
		/// <summary>
		/// Accumulated duration
		/// Size: 10, Dec: 0
		/// </summary>
		public int DurationinMinutes {
			get {
				return this.GetInt32(12);
			}
			set {
				this.Set(12, value);
			}
		}
		
		/// <summary>
		/// ResultNo
		/// Size: 5
		/// </summary>
		public short StatNo2 {
			get {
				return this.GetInt16(13);
			}
			set {
				this.Set(13, value);
			}
		}
		
		/// <summary>
		/// RepID
		/// Size: 10, Dec: 0
		/// </summary>
		public int RepID {
			get {
				return this.GetInt32(14);
			}
			set {
				this.Set(14, value);
			}
		}
		
		/// <summary>
		/// Employee name
		/// Size: 30
		/// </summary>
		public string Username {
			get {
				return this.Get(15);
			}
			set {
				this.Set(15, value);
			}
		}
		
		/// <summary>
		/// Number in job
		/// Size: 10, Dec: 0
		/// </summary>
		public int NumberinSelection {
			get {
				return this.GetInt32(16);
			}
			set {
				this.Set(16, value);
			}
		}
		
		/// <summary>
		/// Businesses
		/// Size: 10, Dec: 0
		/// </summary>
		public int NoofDeclComp {
			get {
				return this.GetInt32(17);
			}
			set {
				this.Set(17, value);
			}
		}
		
		/// <summary>
		/// Private people
		/// Size: 10, Dec: 0
		/// </summary>
		public int NoofDeclPers {
			get {
				return this.GetInt32(18);
			}
			set {
				this.Set(18, value);
			}
		}
		
		/// <summary>
		/// No of target groups
		/// Size: 10, Dec: 0
		/// </summary>
		public int NoofTargetGrps {
			get {
				return this.GetInt32(19);
			}
			set {
				this.Set(19, value);
			}
		}
		
		/// <summary>
		/// No.
		/// Size: 10, Dec: 0
		/// </summary>
		public int NoofContacts {
			get {
				return this.GetInt32(20);
			}
			set {
				this.Set(20, value);
			}
		}
		
		/// <summary>
		/// Mailings
		/// Size: 10, Dec: 0
		/// </summary>
		public int NoofMailings {
			get {
				return this.GetInt32(21);
			}
			set {
				this.Set(21, value);
			}
		}
		
		/// <summary>
		/// No. of tasks
		/// Size: 10, Dec: 0
		/// </summary>
		public int NoofWorkOrders {
			get {
				return this.GetInt32(22);
			}
			set {
				this.Set(22, value);
			}
		}
		
		/// <summary>
		/// E-mails
		/// Size: 10, Dec: 0
		/// </summary>
		[BusinessObjectField("NoofE-mails")]
		public int NoofEmails {
			get {
				return this.GetInt32(23);
			}
			set {
				this.Set(23, value);
			}
		}
		
		/// <summary>
		/// No.
		/// Size: 10, Dec: 0
		/// </summary>
		public int NoofSMSMsgs {
			get {
				return this.GetInt32(24);
			}
			set {
				this.Set(24, value);
			}
		}
		
		/// <summary>
		/// Telefaxes
		/// Size: 10, Dec: 0
		/// </summary>
		public int NoofFaxes {
			get {
				return this.GetInt32(25);
			}
			set {
				this.Set(25, value);
			}
		}
		
		/// <summary>
		/// Letters
		/// Size: 10, Dec: 0
		/// </summary>
		public int NoofLetters {
			get {
				return this.GetInt32(26);
			}
			set {
				this.Set(26, value);
			}
		}
		
		/// <summary>
		/// Test file
		/// Size: 8
		/// </summary>
		public string ControlFile {
			get {
				return this.Get(27);
			}
			set {
				this.Set(27, value);
			}
		}
		
		/// <summary>
		/// Protocol file
		/// Size: 60
		/// </summary>
		public string LogFile {
			get {
				return this.Get(28);
			}
			set {
				this.Set(28, value);
			}
		}
		
		/// <summary>
		/// Employment Locations
		/// Size: 60
		/// </summary>
		public string Stations {
			get {
				return this.Get(29);
			}
			set {
				this.Set(29, value);
			}
		}
		
		/// <summary>
		/// Employee name
		/// Size: 30
		/// </summary>
		public string Rep {
			get {
				return this.Get(30);
			}
			set {
				this.Set(30, value);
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

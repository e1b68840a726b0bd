namespace update.Crm.BusinessObjects {
	using System;
	using update.Crm.Extensions;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;

	/// <summary>
	/// This business object is used when errors happen in script processing
    /// or to keep track of scripts usage. It is boundle with TCULOG for the
    /// technical part of the logs.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
	[BusinessObject("T3")]
	public class Processtracking : BusinessObjectBase {

		/* 
			Do not modify this public constructor. 
			You can put your custom initialization code
			in the default implementation of IBusinessObjectBase.Initialize()
		*/
		public Processtracking() : base(BusinessObjectTools.GetInfoAreaService("T3")) { }
		
		public Processtracking(update.Lib.Contracts.Services.IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "T3")) {}

		public Processtracking(update.Lib.Contracts.Services.IServiceLocator services, Contracts.RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "T3"), recordId) {}
        
		public Processtracking(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}

        public Processtracking(IInfoAreaService infoArea, Contracts.RecordId recordId) : base(infoArea, recordId) {}
		
		public Processtracking(IBusinessObject bo) : base(bo) {}

		public override IBusinessObject CreateInstance() {
		    return new Processtracking(InfoArea);
		}

		public short StatNo {
			get { return this.GetInt16(0); }
			set { this.Set(0,value); }
		}

		/// <summary>
		/// User where the process is executed.
		/// </summary>
		public string Username {
			get { return Get(1); }
			set { Set(1,value); }
		}

		public System.DateTime Date {
			get { return this.GetDate(2); }
			set { this.Set(2,value); }
		}

		public System.TimeSpan Timemsec {
			get { return this.GetTime(3); }
			set { this.Set(3,value); }
		}

		/// <summary>
		/// The internal code (i.e. RECID) of the executing script.
		/// </summary>
		public string Module {
			get { return Get(4); }
			set { Set(4,value); }
		}

		/// <summary>
		/// Process performed to controll object locking.
		/// </summary>
		public short Process {
			get { return this.GetInt16(5); }
			set { this.Set(5,value); }
		}

		public System.DateTime Enddate {
			get { return this.GetDate(6); }
			set { this.Set(6,value); }
		}

		public System.TimeSpan Endtime {
			get { return this.GetTime(7); }
			set { this.Set(7,value); }
		}

		/// <summary>
		/// Measured execution time in milliseconds.
		/// </summary>
		public double Durationmsec {
			get { return this.GetDouble(8); }
			set { this.Set(8,value); }
		}

		/// <summary>
		/// Technical name for the status code in ENU.
		/// </summary>
		public string Status {
			get { return Get(9); }
			set { Set(9,value); }
		}

		/// <summary>
		/// Technical value of the status.
		/// </summary>
		public int StatusNo {
			get { return this.GetInt32(10); }
			set { this.Set(10,value); }
		}

		/// <summary>
		/// Technical description for the appeared error/warning.
		/// </summary>
		public string Text {
			get { return Get(11); }
			set { Set(11,value); }
		}

		/// <summary>
		/// Date on which the entry was first written
		/// </summary>
		public System.DateTime New {
			get { return this.GetDate(4010); }
			set { this.Set(4010,value); }
		}

		/// <summary>
		/// Date on which the entry was last modified
		/// </summary>
		public System.DateTime Upd {
			get { return this.GetDate(4011); }
			set { this.Set(4011,value); }
		}

		/// <summary>
		/// Indicator whether the record may be deleted by every user
		/// </summary>
		public bool DelCd {
			get { return this.GetBoolean(4013); }
			set { this.Set(4013,value); }
		}

		/// <summary>
		/// Status number within status profile <see cref="BusinessObjects.SmstatusR3"/>
		/// </summary>
		public short Astnr {
			get { return this.GetInt16(4012); }
			set { this.Set(4012,value); }
		}

		/// <summary>
		/// Indicator whether the record may given to other users for reading
		/// </summary>
		public bool CmCd {
			get { return this.GetBoolean(4014); }
			set { this.Set(4014,value); }
		}
		
		/// <summary>
		/// Misplaced start time.
		/// </summary>
		public string Time {
			get { return Get(17); }
			set { Set(17,value); }
		}

		/// <summary>
		/// Measured exeuction time in HH:MM:SS.ZZZ format.
		/// </summary>
		public string Duration {
			get { return Get(18); }
			set { Set(18,value); }
		}

		/// <summary>
		/// Name of the Windows user when the System is running on a single workstation in standalone mode.
		/// </summary>
		public string WinUserName {
			get { return Get(19); }
			set { Set(19,value); }
		}

		/// <summary>
		/// Name of the Windows workstation when the System is running on a single workstation in standalone mode.
		/// </summary>
		public string WinComputerName {
			get { return Get(20); }
			set { Set(20,value); }
		}

		/// <summary>
		/// It indicates for the web server, whether a log file has been recorded.
		/// </summary>
		public bool HasAttachment {
			get { return this.GetBoolean(21); }
			set { this.Set(21,value); }
		}

		/// <summary>
		/// Technical questions - whether the protocol line could be used or not.
		/// </summary>
		public bool Active {
			get { return this.GetBoolean(22); }
			set { this.Set(22,value); }
		}

		/// <summary>
		/// Time on which the entry was first written
		/// </summary>
		public System.TimeSpan NewTime {
			get { return this.GetTime(4015); }
			set { this.Set(4015,value); }
		}

		/// <summary>
		/// Time on which the entry was last modified
		/// </summary>
		public System.TimeSpan UpdTime {
			get { return this.GetTime(4016); }
			set { this.Set(4016,value); }
		}
		
	}
}

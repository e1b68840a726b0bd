namespace update.Crm.BusinessObjects {
	using System;
	using update.Crm.Extensions;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;

	/// <summary>
	/// This is a business object to process scripting workflows.
    /// It is used to execute process (script) definitions stored in
    /// SMPROCESS. Each script is defined in procedural steps using
    /// a language syntax similar to classic BASIC. The interpreter
    /// executes each script in a context. By following the RECID is
    /// can modify single steps of a long running process.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
	[BusinessObject("R4")]
	public class Process : BusinessObjectBase {

		/* 
			Do not modify this public constructor. 
			You can put your custom initialization code
			in the default implementation of IBusinessObjectBase.Initialize()
		*/
		public Process() : base(BusinessObjectTools.GetInfoAreaService("R4")) { }
		
		public Process(update.Lib.Contracts.Services.IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "R4")) {}

		public Process(update.Lib.Contracts.Services.IServiceLocator services, Contracts.RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "R4"), recordId) {}
        
		public Process(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}

        public Process(IInfoAreaService infoArea, Contracts.RecordId recordId) : base(infoArea, recordId) {}
		
		public Process(IBusinessObject bo) : base(bo) {}

		public override IBusinessObject CreateInstance() {
		    return new Process(InfoArea);
		}

		/// <summary>
		/// Current position in the script interpretation.
		/// </summary>
		public short StatNo {
			get { return this.GetInt16(0); }
			set { this.Set(0,value); }
		}

		/// <summary>
		/// Internal value used to sort instructions within a defined process.
		/// It is used to specify the sequence using defined RECID.
		/// </summary>
		public int SeqNo {
			get { return this.GetInt32(1); }
			set { this.Set(1,value); }
		}

		/// <summary>
		/// List of RECIDs to indicate the current context of variables for step.
		/// All instances inherit variables in the path of their parent.
		/// </summary>
		public string ParentPath {
			get { return Get(2); }
			set { Set(2,value); }
		}

		/// <summary>
		/// Internal hierarchcy number to calculate visual representation.
		/// </summary>
		public int HierarchyNo {
			get { return this.GetInt32(3); }
			set { this.Set(3,value); }
		}

		/// <summary>
		/// Description in ENU as default language.
		/// </summary>
		public string Name {
			get { return Get(4); }
			set { Set(4,value); }
		}

		public string Id {
			get { return Get(5); }
			set { Set(5,value); }
		}

		public string WebId {
			get { return Get(6); }
			set { Set(6,value); }
		}

		public double AvailableFromVersion {
			get { return this.GetDouble(7); }
			set { this.Set(7,value); }
		}

		public bool Win {
			get { return this.GetBoolean(8); }
			set { this.Set(8,value); }
		}

		public bool Web {
			get { return this.GetBoolean(9); }
			set { this.Set(9,value); }
		}

		public bool TemporaryLocked {
			get { return this.GetBoolean(10); }
			set { this.Set(10,value); }
		}

		public bool Locked {
			get { return this.GetBoolean(11); }
			set { this.Set(11,value); }
		}

		public bool Flag5 {
			get { return this.GetBoolean(12); }
			set { this.Set(12,value); }
		}

		public bool Flag6 {
			get { return this.GetBoolean(13); }
			set { this.Set(13,value); }
		}

		public bool Flag7 {
			get { return this.GetBoolean(14); }
			set { this.Set(14,value); }
		}

		public bool Flag8 {
			get { return this.GetBoolean(15); }
			set { this.Set(15,value); }
		}

		public bool Flag9 {
			get { return this.GetBoolean(16); }
			set { this.Set(16,value); }
		}

		public bool Flag10 {
			get { return this.GetBoolean(17); }
			set { this.Set(17,value); }
		}

		public string BaseTable {
			get { return Get(18); }
			set { Set(18,value); }
		}

		public string ParticipatingTables {
			get { return Get(19); }
			set { Set(19,value); }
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
		/// Type of script: PROCESS, API, FUNCTION, EVENT, BUSAPI
		/// </summary>
		public string FmtType {
			get { return Get(25); }
			set { Set(25,value); }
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

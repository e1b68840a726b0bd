namespace update.Crm.BusinessObjects
{
	
		using System;
	
		using update.Lib.Contracts.Services;
	
		using Crm.Contracts;
	
		using Crm.Contracts.BusinessObjects;
	
		using Crm.Contracts.InfoAreaServices;
	
		using Crm.Extensions;
	
/// <summary>
/// ImportResults
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [BusinessObject("C5")]
	public class ImportResults : BusinessObjectBase
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ImportResults()
            : base(BusinessObjectTools.GetInfoAreaService("C5"))
		{ }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="services">Services to be used</param>
        public ImportResults(IServiceLocator services)	
            : this(BusinessObjectTools.GetInfoAreaService(services, "C5"), (string)null)
		{ }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="services">Services to be used</param>
        /// <param name="recordId">RecordId to initialize the bo with</param>
        public ImportResults(IServiceLocator services, RecordId recordId)	
            : this(BusinessObjectTools.GetInfoAreaService(services, "C5"), recordId)
		{ }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public ImportResults(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName) 
		{ }
        /// <summary>
        /// Constructor.
        /// </summary>
        public ImportResults(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId) 
		{ }
		/// <summary>
		/// Constructor.
		/// </summary>
	 	public ImportResults(IBusinessObject bo)
			: base(bo)
		{ }

		public override IBusinessObject CreateInstance()
		{
			return new ImportResults(this.InfoArea, (string)null);
	    }

	/// <summary>
	/// Company ID
	/// </summary>
	    public Int16 ComNo { get { return this.GetInt16(0); } set { ((IBusinessObject)this).Set(0, value); } }
	/// <summary>
	/// Date
	/// </summary>
	    public DateTime Date { get { return this.GetDate(1); } set { ((IBusinessObject)this).Set(1, value); } }
	/// <summary>
	/// Time
	/// </summary>
	    public TimeSpan Time { get { return this.GetTime(2); } set { ((IBusinessObject)this).Set(2, value); } }
	/// <summary>
	/// Log Level
	/// </summary>
	    public Int16 ComStatNo { get { return this.GetInt16(3); } set { ((IBusinessObject)this).Set(3, value); } }
	/// <summary>
	/// Imported/Exported
	/// </summary>
	    public bool InOut { get { return this.GetBoolean(4); } set { ((IBusinessObject)this).Set(4, value); } }
	    public Int32 RowNo { get { return this.GetInt32(5, 0); } set { ((IBusinessObject)this).Set(5, value); } }
	    public Int32 Position { get { return this.GetInt32(6, 0); } set { ((IBusinessObject)this).Set(6, value); } }
	    public Int16 StatNo { get { return this.GetInt16(7); } set { ((IBusinessObject)this).Set(7, value); } }
	    public Int32 SeqNo { get { return this.GetInt32(8, 0); } set { ((IBusinessObject)this).Set(8, value); } }
	    public string TableId { get { return this.Get(9); } set { this.Set(9, value); } }
	    public string Mode { get { return this.Get(10); } set { this.Set(10, value); } }
	    public Int32 Error { get { return this.GetInt32(11, 0); } set { ((IBusinessObject)this).Set(11, value); } }
	    public Int32 Error2 { get { return this.GetInt32(12, 0); } set { ((IBusinessObject)this).Set(12, value); } }
	    public string ErrorText { get { return this.Get(13); } set { this.Set(13, value); } }
	    [BusinessObjectField("RecordID")]
	    public Int64 RecordID_ { get { return this.GetInt64(14, 0); } set { ((IBusinessObject)this).Set(14, (double)value); } }
	    public string TableName { get { return this.Get(15); } set { this.Set(15, value); } }

	#region Base Fields
	
	    public DateTime New { get { return this.GetDate(4010); } set { ((IBusinessObject)this).Set(4010, value); } }
	    public DateTime Upd { get { return this.GetDate(4011); } set { ((IBusinessObject)this).Set(4011, value); } }
	    public bool DelCd { get { return this.GetBoolean(4013); } set { ((IBusinessObject)this).Set(4013, value); } }
	    public Int16 Astnr { get { return this.GetInt16(4012); } set { ((IBusinessObject)this).Set(4012, value); } }
	    public bool CmCd { get { return this.GetBoolean(4014); } set { ((IBusinessObject)this).Set(4014, value); } }
	    public TimeSpan NewTime { get { return this.GetTime(4015); } set { ((IBusinessObject)this).Set(4015, value); } }
	    public TimeSpan UpdTime { get { return this.GetTime(4016); } set { ((IBusinessObject)this).Set(4016, value); } }
	#endregion
	}
}

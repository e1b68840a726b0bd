namespace update.Crm.BusinessObjects
{
	
		using System;
	
		using update.Lib.Contracts.Services;
	
		using Crm.Contracts;
	
		using Crm.Contracts.BusinessObjects;
	
		using Crm.Contracts.InfoAreaServices;
	
		using Crm.Extensions;
	
/// <summary>
/// Numbering
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [BusinessObject("02")]
	public class IDTable : BusinessObjectBase
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public IDTable()
            : base(BusinessObjectTools.GetInfoAreaService("02"))
		{ }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="services">Services to be used</param>
        public IDTable(IServiceLocator services)	
            : this(BusinessObjectTools.GetInfoAreaService(services, "02"), (string)null)
		{ }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="services">Services to be used</param>
        /// <param name="recordId">RecordId to initialize the bo with</param>
        public IDTable(IServiceLocator services, RecordId recordId)	
            : this(BusinessObjectTools.GetInfoAreaService(services, "02"), recordId)
		{ }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public IDTable(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName) 
		{ }
        /// <summary>
        /// Constructor.
        /// </summary>
        public IDTable(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId) 
		{ }
		/// <summary>
		/// Constructor.
		/// </summary>
	 	public IDTable(IBusinessObject bo)
			: base(bo)
		{ }

		public override IBusinessObject CreateInstance()
		{
			return new IDTable(this.InfoArea, (string)null);
	    }

	
	    public string File { get { return this.Get(0); } set { this.Set(0, value); } }
	    public Int16 Index { get { return this.GetInt16(1); } set { ((IBusinessObject)this).Set(1, value); } }
	    public Int16 No1 { get { return this.GetInt16(2); } set { ((IBusinessObject)this).Set(2, value); } }
	    public Int64 No2 { get { return this.GetInt32(3, 0); } set { ((IBusinessObject)this).Set(3, (double)value); } }
	    public Int32 No2from { get { return this.GetInt32(4, 0); } set { ((IBusinessObject)this).Set(4, value); } }
	    public Int32 No2till { get { return this.GetInt32(5, 0); } set { ((IBusinessObject)this).Set(5, value); } }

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

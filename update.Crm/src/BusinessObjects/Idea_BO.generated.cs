namespace update.Crm.BusinessObjects
{
	
		using System;
	
		using update.Lib.Contracts.Services;
	
		using Crm.Contracts;
	
		using Crm.Contracts.BusinessObjects;
	
		using Crm.Contracts.InfoAreaServices;
	
		using Crm.Extensions;
	
/// <summary>
/// Ideas
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [BusinessObject("IA")]
	public class Idea : BusinessObjectBase
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public Idea()
            : base(BusinessObjectTools.GetInfoAreaService("IA"))
		{ }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="services">Services to be used</param>
        public Idea(IServiceLocator services)	
            : this(BusinessObjectTools.GetInfoAreaService(services, "IA"), (string)null)
		{ }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="services">Services to be used</param>
        /// <param name="recordId">RecordId to initialize the bo with</param>
        public Idea(IServiceLocator services, RecordId recordId)	
            : this(BusinessObjectTools.GetInfoAreaService(services, "IA"), recordId)
		{ }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public Idea(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName) 
		{ }
        /// <summary>
        /// Constructor.
        /// </summary>
        public Idea(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId) 
		{ }
		/// <summary>
		/// Constructor.
		/// </summary>
	 	public Idea(IBusinessObject bo)
			: base(bo)
		{ }

		public override IBusinessObject CreateInstance()
		{
			return new Idea(this.InfoArea, (string)null);
	    }

	
	    public Int16 PeGrp { get { return this.GetInt16(0); } set { ((IBusinessObject)this).Set(0, value); } }
	    public Int32 PeNo { get { return this.GetInt32(1, 0); } set { ((IBusinessObject)this).Set(1, value); } }
	    public Int16 StatNo { get { return this.GetInt16(2); } set { ((IBusinessObject)this).Set(2, value); } }
	    public Int32 SeqNo { get { return this.GetInt32(3, 0); } set { ((IBusinessObject)this).Set(3, value); } }
		/// <summary>
		/// Heading.
		/// </summary>
	    public string Title { get { return this.Get(4); } set { this.Set(4, value); } }
		/// <summary>
		/// Description. A Memo.
		/// </summary>
	    public string Content { get { return this.Get(5); } set { this.Set(5, value); } }
		/// <summary>
		/// Votes 
		/// </summary>
	    public Int32 Votes { get { return this.GetInt32(6, 0); } set { ((IBusinessObject)this).Set(6, value); } }
	    public string Topic { get { return this.Get(7); } set { this.Set(7, value); } }
	    public string Stage { get { return this.Get(8); } set { this.Set(8, value); } }
		/// <summary>
		/// External Post Id.
		/// </summary>
	    public Int64 PostExtId { get { return (Int64)this.GetDouble(9); } set { ((IBusinessObject)this).Set(9, (double)value); } }
	    public string SocCommLayer { get { return this.Get(10); } set { this.Set(10, value); } }
	    public string GuidTwist { get { return this.Get(11); } set { this.Set(11, value); } }

	#region Base Fields
	
		/// <summary>
		/// Min. Tenant Key
		/// </summary>
	    public Int32 TenantNo { get { return this.GetInt32(4003, 0); } set { ((IBusinessObject)this).Set(4003, value); } }
	    public string Person { get { return this.Get(13); } set { this.Set(13, value); } }
	    public DateTime New { get { return this.GetDate(4010); } set { ((IBusinessObject)this).Set(4010, value); } }
	    public DateTime Upd { get { return this.GetDate(4011); } set { ((IBusinessObject)this).Set(4011, value); } }
	    public bool DelCd { get { return this.GetBoolean(4013); } set { ((IBusinessObject)this).Set(4013, value); } }
	    public Int16 Astnr { get { return this.GetInt16(4012); } set { ((IBusinessObject)this).Set(4012, value); } }
	    public bool CmCd { get { return this.GetBoolean(4014); } set { ((IBusinessObject)this).Set(4014, value); } }
	
	#endregion
	
	    public string IdeaTopic { get { return this.Get(19); } set { this.Set(19, value); } }
	    public string CommunityStage { get { return this.Get(20); } set { this.Set(20, value); } }
	    public bool CreatedFromTwist { get { return this.GetBoolean(21); } set { ((IBusinessObject)this).Set(21, value); } }
	    public DateTime CreatedOn { get { return this.GetDate(22); } set { ((IBusinessObject)this).Set(22, value); } }
	    public TimeSpan CreatedAt { get { return this.GetTime(23); } set { ((IBusinessObject)this).Set(23, value); } }
	    public Int16 CoGrp { get { return this.GetInt16(24); } set { ((IBusinessObject)this).Set(24, value); } }
	    public Int32 CoNo { get { return this.GetInt32(25, 0); } set { ((IBusinessObject)this).Set(25, value); } }
	    public string Company { get { return this.Get(26); } set { this.Set(26, value); } }

	#region Base Fields
	
	    public TimeSpan NewTime { get { return this.GetTime(4015); } set { ((IBusinessObject)this).Set(4015, value); } }
	    public TimeSpan UpdTime { get { return this.GetTime(4016); } set { ((IBusinessObject)this).Set(4016, value); } }
	#endregion
	}
}

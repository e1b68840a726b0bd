namespace update.Crm.BusinessObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;

    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Contracts.Services;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Catalogs;
    using update.Crm.Contracts;
    using update.Crm.Extensions;

    /// <summary>
    /// Assigns a reporting group to a group over a time period (Group Allocation)
    /// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("GZ")]
	public class GroupAllocation : BusinessObjectBase
    {
		
		/// <summary>
        /// Creates an instance of GroupAllocation with a default service
        /// </summary>
        public GroupAllocation() 
			: base(BusinessObjectTools.GetInfoAreaService("GZ"))
		{
        }

		/// <summary>
		/// Creates an instance of GroupAllocation
		/// </summary>
		public GroupAllocation(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "GZ"))
		{
		}
		
		/// <summary>
		/// Creates an instance of GroupAllocation with a Uid
		/// </summary>
		public GroupAllocation(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "GZ"), recordId)
		{
		}

		public GroupAllocation(IInfoAreaService infoArea, string defaultsName = null) 
			: base(infoArea, defaultsName)
		{
        }

		public GroupAllocation(IInfoAreaService infoArea, RecordId recordId) 
			: base(infoArea, recordId)
		{
        }

        public GroupAllocation(IBusinessObject bo) 
			: base(bo)
		{
        }

#region Public Properties


		public override IBusinessObject CreateInstance()
		{
			return new GroupAllocation(InfoArea, (string)null);
		}
		

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public Int32 RepGrpID 
		{
			get { return this.GetInt32(0); }
			set { this.Set(0, value); }
		}
		public Int32 GroupID 
		{
			get { return this.GetInt32(1); }
			set { this.Set(1, value); }
		}
		public Int16 StatNo 
		{
			get { return this.GetInt16(2); }
			set { this.Set(2, value); }
		}
		public Int32 SeqNo 
		{
			get { return this.GetInt32(3); }
			set { this.Set(3, value); }
		}
		public DateTime From 
		{
			get { return this.GetDate(4); }
			set { this.Set(4, value); }
		}
		public DateTime To 
		{
			get { return this.GetDate(5); }
			set { this.Set(5, value); }
		}
		public String RepGrp 
		{
			get { return this.Get(6); }
			set { this.Set(6, value); }
		}
		public String Group 
		{
			get { return this.Get(7); }
			set { this.Set(7, value); }
		}
		/// <summary>
		/// Technical: Date record was added to database
		/// </summary>
		public DateTime New 
		{
			get { return this.GetDate(4010); }
			set { this.Set(4010, value); }
		}
		/// <summary>
		/// Technical: Date record was updated in database
		/// </summary>
		public DateTime Upd 
		{
			get { return this.GetDate(4011); }
			set { this.Set(4011, value); }
		}
		/// <summary>
		/// Technical: Record was deleted
		/// </summary>
		public Boolean DelCd 
		{
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value); }
		}
		/// <summary>
		/// Technical: Number of the Autor of the last update
		/// </summary>
		public Int16 Astnr 
		{
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value); }
		}
		/// <summary>
		/// Technical: Record has been confirmed
		/// </summary>
		public Boolean CmCd 
		{
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value); }
		}
		/// <summary>
		/// Technical: Time of creation
		/// </summary>
		public TimeSpan NewTime 
		{
			get { return this.GetTime(4015); }
			set { this.Set(4015, value); }
		}
		/// <summary>
		/// Technical: Time of last change of the record
		/// </summary>
		public TimeSpan UpdTime 
		{
			get { return this.GetTime(4016); }
			set { this.Set(4016, value); }
		}
#endregion
	}
}

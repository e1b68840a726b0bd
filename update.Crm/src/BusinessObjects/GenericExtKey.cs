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
    /// Extension table for external key (Generic Ext Key)
    /// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("XG")]
	public class GenericExtKey : BusinessObjectBase
    {
		
		/// <summary>
        /// Creates an instance of GenericExtKey with a default service
        /// </summary>
        public GenericExtKey() 
			: base(BusinessObjectTools.GetInfoAreaService("XG"))
		{
        }

		/// <summary>
		/// Creates an instance of GenericExtKey
		/// </summary>
		public GenericExtKey(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "XG"))
		{
		}
		
		/// <summary>
		/// Creates an instance of GenericExtKey with a Uid
		/// </summary>
		public GenericExtKey(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "XG"), recordId)
		{
		}

		public GenericExtKey(IInfoAreaService infoArea, string defaultsName = null) 
			: base(infoArea, defaultsName)
		{
        }

		public GenericExtKey(IInfoAreaService infoArea, RecordId recordId) 
			: base(infoArea, recordId)
		{
        }

        public GenericExtKey(IBusinessObject bo) 
			: base(bo)
		{
        }

#region Public Properties


		public override IBusinessObject CreateInstance()
		{
			return new GenericExtKey(InfoArea, (string)null);
		}
		

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public String LinkType 
		{
			get { return this.Get(4006); }
			set { this.Set(4006, value); }
		}
		public Int16 LinkStatNo 
		{
			get { return this.GetInt16(4007); }
			set { this.Set(4007, value); }
		}
		public Int32 LinkSeqNo 
		{
			get { return this.GetInt32(4008); }
			set { this.Set(4008, value); }
		}
		public String ExtSystem 
		{
			get { return this.Get(3); }
			set { this.Set(3, value); }
		}
		public String ExtKey 
		{
			get { return this.Get(4); }
			set { this.Set(4, value); }
		}
		public String Link 
		{
			get { return this.Get(5); }
			set { this.Set(5, value); }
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

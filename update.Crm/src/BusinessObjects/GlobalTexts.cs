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
    /// Multilingual texts to be handled system-wide for other data tables (Global Texts)
    /// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("04")]
	public class GlobalTexts : BusinessObjectBase
    {
		
		/// <summary>
        /// Creates an instance of GlobalTexts with a default service
        /// </summary>
        public GlobalTexts() 
			: base(BusinessObjectTools.GetInfoAreaService("04"))
		{
        }

		/// <summary>
		/// Creates an instance of GlobalTexts
		/// </summary>
		public GlobalTexts(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "04"))
		{
		}
		
		/// <summary>
		/// Creates an instance of GlobalTexts with a Uid
		/// </summary>
		public GlobalTexts(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "04"), recordId)
		{
		}

		public GlobalTexts(IInfoAreaService infoArea, string defaultsName = null) 
			: base(infoArea, defaultsName)
		{
        }

		public GlobalTexts(IInfoAreaService infoArea, RecordId recordId) 
			: base(infoArea, recordId)
		{
        }

        public GlobalTexts(IBusinessObject bo) 
			: base(bo)
		{
        }

#region Public Properties


		public override IBusinessObject CreateInstance()
		{
			return new GlobalTexts(InfoArea, (string)null);
		}
		

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public Int16 StatNo 
		{
			get { return this.GetInt16(0); }
			set { this.Set(0, value); }
		}
		public Int32 SeqNo 
		{
			get { return this.GetInt32(1); }
			set { this.Set(1, value); }
		}
		public Int16 GlobalTextsStatNo 
		{
			get { return this.GetInt16(2); }
			set { this.Set(2, value); }
		}
		public Int32 GlobalTextsSeqNo 
		{
			get { return this.GetInt32(3); }
			set { this.Set(3, value); }
		}
		public Int16 LanguageId 
		{
			get { return this.GetInt16(4); }
			set { this.Set(4, value); }
		}
		public String Language 
		{
			get { return this.Get(5); }
			set { this.Set(5, value); }
		}
		public Int16 ParentStatNo 
		{
			get { return this.GetInt16(6); }
			set { this.Set(6, value); }
		}
		public Int32 ParentSeqNo 
		{
			get { return this.GetInt32(7); }
			set { this.Set(7, value); }
		}
		public String Text 
		{
			get { return this.Get(8); }
			set { this.Set(8, value); }
		}
		public String LongText 
		{
			get { return this.Get(9); }
			set { this.Set(9, value); }
		}
		public Int32 TenantNo 
		{
			get { return this.GetInt32(4003); }
			set { this.Set(4003, value); }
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
		public Boolean Datamodel 
		{
			get { return this.GetBoolean(16); }
			set { this.Set(16, value); }
		}
		public Boolean Format 
		{
			get { return this.GetBoolean(17); }
			set { this.Set(17, value); }
		}
		public Boolean FieldHelp 
		{
			get { return this.GetBoolean(18); }
			set { this.Set(18, value); }
		}
		public Boolean Record 
		{
			get { return this.GetBoolean(19); }
			set { this.Set(19, value); }
		}
		public String TableId 
		{
			get { return this.Get(20); }
			set { this.Set(20, value); }
		}
		public Int32 FieldId 
		{
			get { return this.GetInt32(21); }
			set { this.Set(21, value); }
		}
		public String TableName 
		{
			get { return this.Get(22); }
			set { this.Set(22, value); }
		}
		public String FieldName 
		{
			get { return this.Get(23); }
			set { this.Set(23, value); }
		}
		public String FormatType 
		{
			get { return this.Get(24); }
			set { this.Set(24, value); }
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

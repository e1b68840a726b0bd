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
	using update.Crm.Contracts.Formats;
	using update.Crm.Formats;

	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("FT")]
	public class Format : BusinessObjectBase
    {
		
		/// <summary>
        /// Creates an instance of Format with a default service
        /// </summary>
        public Format() 
			: base(BusinessObjectTools.GetInfoAreaService("FT"))
		{
        }

		/// <summary>
		/// Creates an instance of Format
		/// </summary>
		public Format(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "FT"))
		{
		}
		
		/// <summary>
		/// Creates an instance of Format with a Uid
		/// </summary>
		public Format(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "FT"), recordId)
		{
		}

		public Format(IInfoAreaService infoArea, string defaultsName = null) 
			: base(infoArea, defaultsName)
		{
        }

		public Format(IInfoAreaService infoArea, RecordId recordId) 
			: base(infoArea, recordId)
		{
        }

        public Format(IBusinessObject bo) 
			: base(bo)
		{
        }

#region Public Properties


		public override IBusinessObject CreateInstance()
		{
			return new Format(InfoArea, (string)null);
		}
		

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public Int16 StatNo 
		{
			get { return this.GetInt16(0); }
			set { this.Set(0, value); }
		}
		[BusinessObjectField("Type")]
		public String Type_ 
		{
			get { return this.Get(1); }
			set { this.Set(1, value); }
		}
		public String User 
		{
			get { return this.Get(2); }
			set { this.Set(2, value); }
		}
		public Int16 SeqNo 
		{
			get { return this.GetInt16(3); }
			set { this.Set(3, value); }
		}
		public String Name 
		{
			get { return this.Get(4); }
			set { this.Set(4, value); }
		}
		public Boolean Lock 
		{
			get { return this.GetBoolean(5); }
			set { this.Set(5, value); }
		}
		public String Distribcode1 
		{
			get { return this.Get(6); }
			set { this.Set(6, value); }
		}
		public String Distribcode2 
		{
			get { return this.Get(7); }
			set { this.Set(7, value); }
		}
		public String UserRep 
		{
			get { return this.Get(8); }
			set { this.Set(8, value); }
		}
		public Boolean Private 
		{
			get { return this.GetBoolean(9); }
			set { this.Set(9, value); }
		}
		public Int32 Length 
		{
			get { return this.GetInt32(10); }
			set { this.Set(10, value); }
		}
		public Int16 LanguageNo 
		{
			get { return this.GetInt16(11); }
			set { this.Set(11, value); }
		}
		public String Lang 
		{
			get { return this.Get(12); }
			set { this.Set(12, value); }
		}
		public Boolean Compressed 
		{
			get { return this.GetBoolean(13); }
			set { this.Set(13, value); }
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
		public Int16 ChildStatNo 
		{
			get { return this.GetInt16(19); }
			set { this.Set(19, value); }
		}
		public Int16 ChildSeqNo 
		{
			get { return this.GetInt16(20); }
			set { this.Set(20, value); }
		}
		public Int16 ParentStatNo 
		{
			get { return this.GetInt16(21); }
			set { this.Set(21, value); }
		}
		public Int16 ParentSeqNo 
		{
			get { return this.GetInt16(22); }
			set { this.Set(22, value); }
		}
		public String PackageVersion 
		{
			get { return this.Get(23); }
			set { this.Set(23, value); }
		}
		public String PackageName 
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
		public Int32 FormatFlag 
		{
			get { return this.GetInt32(25); }
			set { this.Set(25, value); }
		}

		/// <summary>
		/// Provides translated access to the underlying Type_ property.
		/// </summary>
		public virtual FormatType FormatType { 
			get {
				var type = Type_;
				return (string.IsNullOrEmpty(type) ? (FormatType)(-1) : (FormatType) Int32.Parse(type));		
			}
			set {
				Type_ = ((int) value).ToString();
			}
		}
#endregion
		public IFormatContents<XmlFormatBody> ReadContents() 
		{ 
			return ReadContents<XmlFormatBody>(null);
		}
		
		public IFormatContents<XmlFormatBody> ReadContents(FormatReadOptions options) 
		{ 
			return ReadContents<XmlFormatBody>(options);
		}

	public IFormatContents<T> ReadContents<T>() where T : class, IFormatBody, new()
	{
		return ReadContents<T>(null);
	}

	public IFormatContents<T> ReadContents<T>(FormatReadOptions options) where T : class, IFormatBody, new()
	{
		return InfoArea.Services.Get<IFormatsService>().ReadContents<T>((RecordId)Uid, options);
	}
	}
}

namespace update.Crm.BusinessObjects
{
	using global::System;
	using global::System.Collections;
	using global::System.CodeDom.Compiler;
	using global::update.Crm.Contracts.BusinessObjects;
	using global::update.Crm.Extensions;
	using global::update.Lib.Contracts.Services;
	using global::update.Crm.Contracts.InfoAreaServices;
	using global::update.Crm.Contracts;
	
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[BusinessObjectAttribute("M2")]
	public class AdditionalTenant : BusinessObjectBase
	{
		#region constructors
		public AdditionalTenant() : base(BusinessObjectTools.GetInfoAreaService("M2")) {}
		public AdditionalTenant(IServiceLocator services) : this( BusinessObjectTools.GetInfoAreaService( services, "M2"), (string)null) { }
		public AdditionalTenant(IServiceLocator services, RecordId recordId) : this( BusinessObjectTools.GetInfoAreaService( services, "M2"), recordId) { }
		public AdditionalTenant(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}
		public AdditionalTenant(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) {}
		public AdditionalTenant(IBusinessObject bo) : base(bo) { }
		
		public override IBusinessObject CreateInstance()
		{
			return new AdditionalTenant(this.InfoArea);
		}
		#endregion constructors
		#region properties
					
		public int TenantNo
		{
			get
			{
				return this.GetInt32(0, 0);
			}
			set
			{
				this.Set(0, value);
			}
		}
					
		public int AddTenantNo
		{
			get
			{
				return this.GetInt32(1, 0);
			}
			set
			{
				this.Set(1, value);
			}
		}
					
		public string TenantName
		{
			get
			{
				return this.Get(2);
			}
			set
			{
				this.Set(2, value);
			}
		}
					
		public string AddTenantName
		{
			get
			{
				return this.Get(3);
			}
			set
			{
				this.Set(3, value);
			}
		}
					
		public DateTime New
		{
			get
			{
				return this.GetDate(4010);
			}
			set
			{
				this.Set(4010, value);
			}
		}
					
		public DateTime Upd
		{
			get
			{
				return this.GetDate(4011);
			}
			set
			{
				this.Set(4011, value);
			}
		}
					
		public bool DelCd
		{
			get
			{
				return this.GetBoolean(4013);
			}
			set
			{
				this.Set(4013, value);
			}
		}
					
		public short Astnr
		{
			get
			{
				return this.GetInt16(4012);
			}
			set
			{
				this.Set(4012, value);
			}
		}
					
		public bool CmCd
		{
			get
			{
				return this.GetBoolean(4014);
			}
			set
			{
				this.Set(4014, value);
			}
		}
					
		public TimeSpan NewTime
		{
			get
			{
				return this.GetTime(4015);
			}
			set
			{
				this.Set(4015, value);
			}
		}
					
		public TimeSpan UpdTime
		{
			get
			{
				return this.GetTime(4016);
			}
			set
			{
				this.Set(4016, value);
			}
		}
		#endregion properties
	}
}

namespace update.Crm.BusinessObjects
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.CodeDom.Compiler;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Extensions;
	using update.Crm.Contracts;
	using update.Lib.Contracts.Services;

	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObjectAttribute("KW")]
	public class CatalogService : BusinessObjectBase
	{
		public CatalogService() : base(BusinessObjectTools.GetInfoAreaService("KW")) { }
		public CatalogService(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "KW")) { }
		public CatalogService(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "KW"), recordId) { }
		public CatalogService(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
		public CatalogService(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
		public CatalogService(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : base(bo) { }

		public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
		{
			return new CatalogService(InfoArea);
		}

		public System.Int32 ID
		{
			get
			{
				return GetInt32(0, 0);
			}
			set
			{
				Set(0, value);
			}
		}

		public System.String Catalog
		{
			get
			{
				return Get(1);
			}
			set
			{
				Set(1, value);
			}
		}

		public System.Int16 No
		{
			get
			{
				return GetInt16(2);
			}
			set
			{
				Set(2, value);
			}
		}

		public System.String Modification
		{
			get
			{
				return Get(3);
			}
			set
			{
				Set(3, value);
			}
		}

		public System.String Text
		{
			get
			{
				return Get(4);
			}
			set
			{
				Set(4, value);
			}
		}

		public System.String PCode
		{
			get
			{
				return Get(5);
			}
			set
			{
				Set(5, value);
			}
		}

		public System.String Replaced
		{
			get
			{
				return Get(6);
			}
			set
			{
				Set(6, value);
			}
		}

		public System.String NewPCode
		{
			get
			{
				return Get(7);
			}
			set
			{
				Set(7, value);
			}
		}

		public System.String PPCode
		{
			get
			{
				return Get(8);
			}
			set
			{
				Set(8, value);
			}
		}

		public System.String NewPPCode
		{
			get
			{
				return Get(9);
			}
			set
			{
				Set(9, value);
			}
		}

		public System.Int16 LanguageNo
		{
			get
			{
				return GetInt16(10);
			}
			set
			{
				Set(10, value);
			}
		}

		public System.Boolean Lock
		{
			get
			{
				return GetBoolean(11);
			}
			set
			{
				Set(11, value);
			}
		}

		public System.DateTime New
		{
			get
			{
				return GetDate(4010);
			}
			set
			{
				Set(4010, value);
			}
		}

		public System.Int16 Astnr
		{
			get
			{
				return GetInt16(4012);
			}
			set
			{
				Set(4012, value);
			}
		}

		public System.Int32 TenantNo
		{
			get
			{
				return GetInt32(14, 0);
			}
			set
			{
				Set(14, value);
			}
		}

		public System.Int32 ParentTenantNo
		{
			get
			{
				return GetInt32(15, 0);
			}
			set
			{
				Set(15, value);
			}
		}

		public System.Int32 NewTenantNo
		{
			get
			{
				return GetInt32(16, 0);
			}
			set
			{
				Set(16, value);
			}
		}

		public System.Int32 NewParentTenantNo
		{
			get
			{
				return GetInt32(17, 0);
			}
			set
			{
				Set(17, value);
			}
		}

		public System.Int32 SortOrder
		{
			get
			{
				return GetInt32(18, 0);
			}
			set
			{
				Set(18, value);
			}
		}

		public System.String Description
		{
			get
			{
				return Get(19);
			}
			set
			{
				Set(19, value);
			}
		}

		public System.DateTime ValidFrom
		{
			get
			{
				return GetDate(20);
			}
			set
			{
				Set(20, value);
			}
		}

		public System.DateTime ValidTo
		{
			get
			{
				return GetDate(21);
			}
			set
			{
				Set(21, value);
			}
		}

		public System.Int64 ExtKey
		{
			get
			{
				return this.GetInt64(22);
			}
			set
			{
				Set(22, value);
			}
		}

		public System.TimeSpan NewTime
		{
			get
			{
				return GetTime(4015);
			}
			set
			{
				Set(4015, value);
			}
		}
		
	}
}

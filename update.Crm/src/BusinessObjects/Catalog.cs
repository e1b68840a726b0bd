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
	[BusinessObjectAttribute("KA")]
	public class Catalog : BusinessObjectBase
	{
		public Catalog() : base(BusinessObjectTools.GetInfoAreaService("KA")) { }
		public Catalog(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "KA")) { }
		public Catalog(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "KA"), recordId) { }
		public Catalog(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
		public Catalog(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
		public Catalog(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : base(bo) { }

		public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
		{
			return new Catalog(InfoArea);
		}

		public System.Int16 Index
		{
			get
			{
				return GetInt16(0);
			}
			set
			{
				Set(0, value);
			}
		}

		public System.Int16 PCode
		{
			get
			{
				return GetInt16(1);
			}
			set
			{
				Set(1, value);
			}
		}

		public System.Int16 PPCode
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

		public System.Int16 Lang
		{
			get
			{
				return GetInt16(3);
			}
			set
			{
				Set(3, value);
			}
		}

		public System.Int16 Code
		{
			get
			{
				return GetInt16(4);
			}
			set
			{
				Set(4, value);
			}
		}

		public System.String ExtKey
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

		public System.Boolean Lock
		{
			get
			{
				return GetBoolean(6);
			}
			set
			{
				Set(6, value);
			}
		}

		public System.String Text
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

		public System.DateTime Upd
		{
			get
			{
				return GetDate(4011);
			}
			set
			{
				Set(4011, value);
			}
		}

		public System.Boolean DelCd
		{
			get
			{
				return GetBoolean(4013);
			}
			set
			{
				Set(4013, value);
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

		public System.Boolean CmCd
		{
			get
			{
				return GetBoolean(4014);
			}
			set
			{
				Set(4014, value);
			}
		}

		public System.Int32 TenantNo
		{
			get
			{
				return GetInt32(4003, 0);
			}
			set
			{
				Set(4003, value);
			}
		}

		public System.String ParentText
		{
			get
			{
				return Get(14);
			}
			set
			{
				Set(14, value);
			}
		}

		public System.String BaseText
		{
			get
			{
				return Get(15);
			}
			set
			{
				Set(15, value);
			}
		}

		public System.Int32 SortOrder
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

		public System.String Description
		{
			get
			{
				return Get(17);
			}
			set
			{
				Set(17, value);
			}
		}

		public System.DateTime ValidFrom
		{
			get
			{
				return GetDate(18);
			}
			set
			{
				Set(18, value);
			}
		}

		public System.DateTime ValidTo
		{
			get
			{
				return GetDate(19);
			}
			set
			{
				Set(19, value);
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

		public System.TimeSpan UpdTime
		{
			get
			{
				return GetTime(4016);
			}
			set
			{
				Set(4016, value);
			}
		}
		
	}
}

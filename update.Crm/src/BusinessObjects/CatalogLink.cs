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
	[BusinessObjectAttribute("CL")]
	public class CatalogLink : BusinessObjectBase
	{
		public CatalogLink() : base(BusinessObjectTools.GetInfoAreaService("CL")) { }
		public CatalogLink(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "CL")) { }
		public CatalogLink(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "CL"), recordId) { }
		public CatalogLink(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
		public CatalogLink(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
		public CatalogLink(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : base(bo) { }

		public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
		{
			return new CatalogLink(InfoArea);
		}

		public System.Int16 StatNo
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

		public System.Int32 SeqNo
		{
			get
			{
				return GetInt32(1, 0);
			}
			set
			{
				Set(1, value);
			}
		}

		public System.Int16 CatalogNumber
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

		public System.Int16 CatalogLanguageNumber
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

		public System.Int16 CatalogCode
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

		public System.String LinkInfoArea
		{
			get
			{
				return Get(4006);
			}
			set
			{
				Set(4006, value);
			}
		}

		public System.Int16 LinkStatNo
		{
			get
			{
				return GetInt16(4007);
			}
			set
			{
				Set(4007, value);
			}
		}

		public System.Int32 LinkSeqNo
		{
			get
			{
				return GetInt32(4008, 0);
			}
			set
			{
				Set(4008, value);
			}
		}

		public System.String Link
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

using System;

namespace update.Crm.Bb.BusinessObjects
{
	using System.Diagnostics.CodeAnalysis;
	using System.CodeDom.Compiler;

	using Contracts;
	using Contracts.BusinessObjects;
	using Crm.BusinessObjects;
	using Crm.Contracts.InfoAreaServices;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Services;
	using Crm.Contracts;
	using Crm.Extensions;

	[BusinessObject("LT", Vertical = VerticalType.Bb)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	public class ProjKeyTable : BusinessObjectBase
	{
		public ProjKeyTable()
			: base(BusinessObjectTools.GetInfoAreaService("LT"))
		{
			// intentionally left blank
		}

		public ProjKeyTable(IServiceLocator services)
			: this(BusinessObjectTools.GetInfoAreaService(services, "LT"))
		{
			// intentionally left blank
		}

		public ProjKeyTable(IServiceLocator services, RecordId recordId)
			: this(BusinessObjectTools.GetInfoAreaService(services, "LT"), recordId)
		{
			// intentionally left blank
		}

		public ProjKeyTable(IInfoAreaService infoArea, string defaultsName = null)
			: base(infoArea, defaultsName)
		{
			// intentionally left blank
		}

		public ProjKeyTable(IInfoAreaService infoArea, RecordId recordId)
			: base(infoArea, recordId)
		{
			// intentionally left blank
		}

		public ProjKeyTable(IBusinessObject bo)
			: base(bo)
		{
			// intentionally left blank
		}

		
		public override IBusinessObject CreateInstance()
		{
			return new ProjKeyTable(this.InfoArea, null);
		}
	
		public string Group
		{
			get { return this.Get(0); }
			set { this.Set(0, value); }
		}
		public short No
		{
			get { return this.GetInt16(1); }
			set { this.Set(1, value); }
		}
		public string ProjKey
		{
			get { return this.Get(2); }
			set { this.Set(2, value); }
		}
		public string SelectField
		{
			get { return this.Get(3); }
			set { this.Set(3, value); }
		}
		public DateTime New
		{
			get { return this.GetDate(4010); }
			set { this.Set(4010, value); }
		}
		public DateTime Upd
		{
			get { return this.GetDate(4011); }
			set { this.Set(4011, value); }
		}
		public bool DelCd
		{
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value); }
		}
		public short Astnr
		{
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value); }
		}
		public bool CmCd
		{
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value); }
		}
		public TimeSpan NewTime
		{
			get { return this.GetTime(4015); }
			set { this.Set(4015, value); }
		}
		public TimeSpan UpdTime
		{
			get { return this.GetTime(4016); }
			set { this.Set(4016, value); }
		}
	}
}

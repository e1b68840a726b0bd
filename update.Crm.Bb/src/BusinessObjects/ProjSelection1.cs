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

	[BusinessObject("O1", Vertical = VerticalType.Bb)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	public class ProjSelection1 : BusinessObjectBase
	{
		public ProjSelection1()
			: base(BusinessObjectTools.GetInfoAreaService("O1"))
		{
			// intentionally left blank
		}

		public ProjSelection1(IServiceLocator services)
			: this(BusinessObjectTools.GetInfoAreaService(services, "O1"))
		{
			// intentionally left blank
		}

		public ProjSelection1(IServiceLocator services, RecordId recordId)
			: this(BusinessObjectTools.GetInfoAreaService(services, "O1"), recordId)
		{
			// intentionally left blank
		}

		public ProjSelection1(IInfoAreaService infoArea, string defaultsName = null)
			: base(infoArea, defaultsName)
		{
			// intentionally left blank
		}

		public ProjSelection1(IInfoAreaService infoArea, RecordId recordId)
			: base(infoArea, recordId)
		{
			// intentionally left blank
		}

		public ProjSelection1(IBusinessObject bo)
			: base(bo)
		{
			// intentionally left blank
		}

		
		public override IBusinessObject CreateInstance()
		{
			return new ProjSelection1(this.InfoArea, null);
		}
	
		public bool Marked
		{
			get { return this.GetBoolean(0); }
			set { this.Set(0, value); }
		}
		public bool Manual
		{
			get { return this.GetBoolean(1); }
			set { this.Set(1, value); }
		}
		public short StatNo
		{
			get { return this.GetInt16(2); }
			set { this.Set(2, value); }
		}
		public int ProjNo
		{
			get { return this.GetInt32(3, 0); }
			set { this.Set(3, value); }
		}
	}
}

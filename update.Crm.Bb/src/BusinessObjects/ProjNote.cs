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

	[BusinessObject("ON", Vertical = VerticalType.Bb)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	public class ProjNote : BusinessObjectBase
	{
		public ProjNote()
			: base(BusinessObjectTools.GetInfoAreaService("ON"))
		{
			// intentionally left blank
		}

		public ProjNote(IServiceLocator services)
			: this(BusinessObjectTools.GetInfoAreaService(services, "ON"))
		{
			// intentionally left blank
		}

		public ProjNote(IServiceLocator services, RecordId recordId)
			: this(BusinessObjectTools.GetInfoAreaService(services, "ON"), recordId)
		{
			// intentionally left blank
		}

		public ProjNote(IInfoAreaService infoArea, string defaultsName = null)
			: base(infoArea, defaultsName)
		{
			// intentionally left blank
		}

		public ProjNote(IInfoAreaService infoArea, RecordId recordId)
			: base(infoArea, recordId)
		{
			// intentionally left blank
		}

		public ProjNote(IBusinessObject bo)
			: base(bo)
		{
			// intentionally left blank
		}

		
		public override IBusinessObject CreateInstance()
		{
			return new ProjNote(this.InfoArea, null);
		}
	
		public DateTime Date
		{
			get { return this.GetDate(0); }
			set { this.Set(0, value); }
		}
		public int RepID
		{
			get { return this.GetInt32(1, 0); }
			set { this.Set(1, value); }
		}
		public string InfoType
		{
			get { return this.Get(2); }
			set { this.Set(2, value); }
		}
		public short StatNo
		{
			get { return this.GetInt16(3); }
			set { this.Set(3, value); }
		}
		public int NSerNo
		{
			get { return this.GetInt32(4, 0); }
			set { this.Set(4, value); }
		}
		public string Text
		{
			get { return this.Get(5); }
			set { this.Set(5, value); }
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
		public string FreeK1
		{
			get { return this.Get(11); }
			set { this.Set(11, value); }
		}
		public string FreeK2
		{
			get { return this.Get(12); }
			set { this.Set(12, value); }
		}
		public string FreeK3
		{
			get { return this.Get(13); }
			set { this.Set(13, value); }
		}
		public string FreeC1
		{
			get { return this.Get(14); }
			set { this.Set(14, value); }
		}
		public string FreeC2
		{
			get { return this.Get(15); }
			set { this.Set(15, value); }
		}
		public string FreeC3
		{
			get { return this.Get(16); }
			set { this.Set(16, value); }
		}
		public int FreeN1
		{
			get { return this.GetInt32(17, 0); }
			set { this.Set(17, value); }
		}
		public int FreeN2
		{
			get { return this.GetInt32(18, 0); }
			set { this.Set(18, value); }
		}
		public int FreeN3
		{
			get { return this.GetInt32(19, 0); }
			set { this.Set(19, value); }
		}
		public DateTime FreeD1
		{
			get { return this.GetDate(20); }
			set { this.Set(20, value); }
		}
		public DateTime FreeD2
		{
			get { return this.GetDate(21); }
			set { this.Set(21, value); }
		}
		public DateTime FreeD3
		{
			get { return this.GetDate(22); }
			set { this.Set(22, value); }
		}
		public bool FreeL1
		{
			get { return this.GetBoolean(23); }
			set { this.Set(23, value); }
		}
		public bool FreeL2
		{
			get { return this.GetBoolean(24); }
			set { this.Set(24, value); }
		}
		public bool FreeL3
		{
			get { return this.GetBoolean(25); }
			set { this.Set(25, value); }
		}
		public double FreeDec1
		{
			get { return this.GetDouble(26); }
			set { this.Set(26, value); }
		}
		public double FreeDec2
		{
			get { return this.GetDouble(27); }
			set { this.Set(27, value); }
		}
		public double FreeDec3
		{
			get { return this.GetDouble(28); }
			set { this.Set(28, value); }
		}
		public double FreeP1
		{
			get { return this.GetPercent(29, 0d); }
			set { this.Set(29, value); }
		}
		public double FreeP2
		{
			get { return this.GetPercent(30, 0d); }
			set { this.Set(30, value); }
		}
		public double FreeP3
		{
			get { return this.GetPercent(31, 0d); }
			set { this.Set(31, value); }
		}
		public short ProjStno
		{
			get { return this.GetInt16(32); }
			set { this.Set(32, value); }
		}
		public int ProjNo
		{
			get { return this.GetInt32(33, 0); }
			set { this.Set(33, value); }
		}
		public int RepGrpID
		{
			get { return this.GetInt32(34, 0); }
			set { this.Set(34, value); }
		}
		public string Rep
		{
			get { return this.Get(35); }
			set { this.Set(35, value); }
		}
		public string RepGrp
		{
			get { return this.Get(36); }
			set { this.Set(36, value); }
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

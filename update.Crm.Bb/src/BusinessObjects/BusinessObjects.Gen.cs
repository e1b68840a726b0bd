namespace update.Crm.Bb.BusinessObjects
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.CodeDom.Compiler;

	using update.Lib.Contracts;
	
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.BusinessObjects;
	
	using update.Crm.Extensions;

	// BusinessObjects
	
	
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("XO", Vertical = VerticalType.Bb)]
	public class ExtProjectKey : BusinessObjectBase
	{
		public ExtProjectKey() : base(BusinessObjectTools.GetInfoAreaService("XO")) {}
		public ExtProjectKey(update.Lib.Contracts.Services.IServiceLocator services) : 
				this(BusinessObjectTools.GetInfoAreaService(services,"XO")) {}
		public ExtProjectKey(update.Lib.Contracts.Services.IServiceLocator services, RecordId recordId) : 
				this(BusinessObjectTools.GetInfoAreaService(services,"XO"),recordId) {}

		public ExtProjectKey(IInfoAreaService infoArea, String defaultsName = null) : base(infoArea, defaultsName) {}
		public ExtProjectKey(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) {}
		public ExtProjectKey(IBusinessObject bo) : base(bo) {}

		public override IBusinessObject CreateInstance()
		{
			return new ExtProjectKey(InfoArea, defaultsName: null);
		}

		public Int16 ProjectStatNo
		{
			get { return this.GetInt16(0); }
			set { this.Set(0, value); }
		}

		public Int32 ProjectSeqNo
		{
			get { return this.GetInt32(1); }
			set { this.Set(1, value); }
		}

		public String ExtSystem
		{
			get { return (string) Get(2); }
			set { Set(2, value); }
		}

		public String ExtKey
		{
			get { return (string) Get(3); }
			set { Set(3, value); }
		}

		public System.DateTime New
		{
			get { return this.GetDate(4010); }
			set { this.Set(4010, value); }
		}

		public System.DateTime Upd
		{
			get { return this.GetDate(4011); }
			set { this.Set(4011, value); }
		}

		public Boolean DelCd
		{
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value); }
		}

		public Int16 Astnr
		{
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value); }
		}

		public Boolean CmCd
		{
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value); }
		}

		public System.TimeSpan NewTime
		{
			get { return this.GetTime(4015); }
			set { this.Set(4015, value); }
		}

		public System.TimeSpan UpdTime
		{
			get { return this.GetTime(4016); }
			set { this.Set(4016, value); }
		}

	}

	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("FC", Vertical = VerticalType.Bb)]
	public class Forecast : BusinessObjectBase
	{
		public Forecast() : base(BusinessObjectTools.GetInfoAreaService("FC")) {}
		public Forecast(update.Lib.Contracts.Services.IServiceLocator services) : 
				this(BusinessObjectTools.GetInfoAreaService(services,"FC")) {}
		public Forecast(update.Lib.Contracts.Services.IServiceLocator services, RecordId recordId) : 
				this(BusinessObjectTools.GetInfoAreaService(services,"FC"),recordId) {}

		public Forecast(IInfoAreaService infoArea, String defaultsName = null) : base(infoArea, defaultsName) {}
		public Forecast(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) {}
		public Forecast(IBusinessObject bo) : base(bo) {}

		public override IBusinessObject CreateInstance()
		{
			return new Forecast(InfoArea, defaultsName: null);
		}

		public Int16 Year
		{
			get { return this.GetInt16(0); }
			set { this.Set(0, value); }
		}

		public String ProdGrp
		{
			get { return (string) Get(1); }
			set { Set(1, value); }
		}

		public Int32 RepID
		{
			get { return this.GetInt32(2); }
			set { this.Set(2, value); }
		}

		public Double January
		{
			get { return this.GetDouble(3); }
			set { this.Set(3, value); }
		}

		public Double February
		{
			get { return this.GetDouble(4); }
			set { this.Set(4, value); }
		}

		public Double March
		{
			get { return this.GetDouble(5); }
			set { this.Set(5, value); }
		}

		public Double April
		{
			get { return this.GetDouble(6); }
			set { this.Set(6, value); }
		}

		public Double May
		{
			get { return this.GetDouble(7); }
			set { this.Set(7, value); }
		}

		public Double June
		{
			get { return this.GetDouble(8); }
			set { this.Set(8, value); }
		}

		public Double July
		{
			get { return this.GetDouble(9); }
			set { this.Set(9, value); }
		}

		public Double August
		{
			get { return this.GetDouble(10); }
			set { this.Set(10, value); }
		}

		public Double September
		{
			get { return this.GetDouble(11); }
			set { this.Set(11, value); }
		}

		public Double October
		{
			get { return this.GetDouble(12); }
			set { this.Set(12, value); }
		}

		public Double November
		{
			get { return this.GetDouble(13); }
			set { this.Set(13, value); }
		}

		public Double December
		{
			get { return this.GetDouble(14); }
			set { this.Set(14, value); }
		}

		public Double Quarter1
		{
			get { return this.GetDouble(15); }
			set { this.Set(15, value); }
		}

		public Double Quarter2
		{
			get { return this.GetDouble(16); }
			set { this.Set(16, value); }
		}

		public Double Quarter3
		{
			get { return this.GetDouble(17); }
			set { this.Set(17, value); }
		}

		public Double Quarter4
		{
			get { return this.GetDouble(18); }
			set { this.Set(18, value); }
		}

		public Double Total
		{
			get { return this.GetDouble(19); }
			set { this.Set(19, value); }
		}

		public Double CurrM1
		{
			get { return this.GetDouble(20); }
			set { this.Set(20, value); }
		}

		public Double CurrM2
		{
			get { return this.GetDouble(21); }
			set { this.Set(21, value); }
		}

		public Double CurrM3
		{
			get { return this.GetDouble(22); }
			set { this.Set(22, value); }
		}

		public Double CurrM4
		{
			get { return this.GetDouble(23); }
			set { this.Set(23, value); }
		}

		public Double CurrM5
		{
			get { return this.GetDouble(24); }
			set { this.Set(24, value); }
		}

		public Double CurrM6
		{
			get { return this.GetDouble(25); }
			set { this.Set(25, value); }
		}

		public Double CurrM7
		{
			get { return this.GetDouble(26); }
			set { this.Set(26, value); }
		}

		public Double CurrM8
		{
			get { return this.GetDouble(27); }
			set { this.Set(27, value); }
		}

		public Double CurrM9
		{
			get { return this.GetDouble(28); }
			set { this.Set(28, value); }
		}

		public Double CurrM10
		{
			get { return this.GetDouble(29); }
			set { this.Set(29, value); }
		}

		public Double CurrM11
		{
			get { return this.GetDouble(30); }
			set { this.Set(30, value); }
		}

		public Double CurrM12
		{
			get { return this.GetDouble(31); }
			set { this.Set(31, value); }
		}

		public Double CurrQ1
		{
			get { return this.GetDouble(32); }
			set { this.Set(32, value); }
		}

		public Double CurrQ2
		{
			get { return this.GetDouble(33); }
			set { this.Set(33, value); }
		}

		public Double CurrQ3
		{
			get { return this.GetDouble(34); }
			set { this.Set(34, value); }
		}

		public Double CurrQ4
		{
			get { return this.GetDouble(35); }
			set { this.Set(35, value); }
		}

		public Double CurrTotal
		{
			get { return this.GetDouble(36); }
			set { this.Set(36, value); }
		}

		public Double DevM1
		{
			get { return this.GetPercent(37); }
			set { this.Set(37, value); }
		}

		public Double DevM2
		{
			get { return this.GetPercent(38); }
			set { this.Set(38, value); }
		}

		public Double DevM3
		{
			get { return this.GetPercent(39); }
			set { this.Set(39, value); }
		}

		public Double DevM4
		{
			get { return this.GetPercent(40); }
			set { this.Set(40, value); }
		}

		public Double DevM5
		{
			get { return this.GetPercent(41); }
			set { this.Set(41, value); }
		}

		public Double DevM6
		{
			get { return this.GetPercent(42); }
			set { this.Set(42, value); }
		}

		public Double DevM7
		{
			get { return this.GetPercent(43); }
			set { this.Set(43, value); }
		}

		public Double DevM8
		{
			get { return this.GetPercent(44); }
			set { this.Set(44, value); }
		}

		public Double DevM82
		{
			get { return this.GetPercent(45); }
			set { this.Set(45, value); }
		}

		public Double DevM10
		{
			get { return this.GetPercent(46); }
			set { this.Set(46, value); }
		}

		public Double DevM11
		{
			get { return this.GetPercent(47); }
			set { this.Set(47, value); }
		}

		public Double DevM12
		{
			get { return this.GetPercent(48); }
			set { this.Set(48, value); }
		}

		public Double DevQ1
		{
			get { return this.GetPercent(49); }
			set { this.Set(49, value); }
		}

		public Double DevQ2
		{
			get { return this.GetPercent(50); }
			set { this.Set(50, value); }
		}

		public Double DevQ3
		{
			get { return this.GetPercent(51); }
			set { this.Set(51, value); }
		}

		public Double DevQ4
		{
			get { return this.GetPercent(52); }
			set { this.Set(52, value); }
		}

		public Double DevTotal
		{
			get { return this.GetPercent(53); }
			set { this.Set(53, value); }
		}

		public String Currency
		{
			get { return (string) Get(4005); }
			set { Set(4005, value); }
		}

		public System.DateTime New
		{
			get { return this.GetDate(4010); }
			set { this.Set(4010, value); }
		}

		public System.DateTime Upd
		{
			get { return this.GetDate(4011); }
			set { this.Set(4011, value); }
		}

		public Boolean DelCd
		{
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value); }
		}

		public Int16 Astnr
		{
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value); }
		}

		public Boolean CmCd
		{
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value); }
		}

		public Int32 TenantNo
		{
			get { return this.GetInt32(4003); }
			set { this.Set(4003, value); }
		}

		public Int32 RepGrpID
		{
			get { return this.GetInt32(61); }
			set { this.Set(61, value); }
		}

		public String Rep
		{
			get { return (string) Get(62); }
			set { Set(62, value); }
		}

		public String RepGrp
		{
			get { return (string) Get(63); }
			set { Set(63, value); }
		}

		public System.TimeSpan NewTime
		{
			get { return this.GetTime(4015); }
			set { this.Set(4015, value); }
		}

		public System.TimeSpan UpdTime
		{
			get { return this.GetTime(4016); }
			set { this.Set(4016, value); }
		}

	}
}

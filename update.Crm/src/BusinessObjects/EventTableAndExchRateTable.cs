namespace update.Crm.BusinessObjects
{
	using System;
	using System.CodeDom.Compiler;
	using System.Diagnostics.CodeAnalysis;
	using update.Lib.Contracts.Services;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Extensions;
	
	
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage()]
	[BusinessObject("I6")]
	public class EventTable : BusinessObjectBase
	{
		public EventTable() : 
				base(BusinessObjectTools.GetInfoAreaService("I6"))
		{
		}
		
		public EventTable(IServiceLocator services) : 
				this(BusinessObjectTools.GetInfoAreaService(services, "I6"), (string)null)
		{
		}
		
		public EventTable(IServiceLocator services, RecordId recordId) : 
				this(BusinessObjectTools.GetInfoAreaService(services, "I6"), recordId)
		{
		}
		
		public EventTable(IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}
		
		public EventTable(IInfoAreaService infoArea, RecordId recordId) : 
				base(infoArea, recordId)
		{
		}
		
		public EventTable(IBusinessObject bo) : 
				base(bo)
		{
		}
		
		public override IBusinessObject CreateInstance()
		{
			return new EventTable(InfoArea, (string)null);
		}
		
		public short StatNo
		{
			get
			{
				return this.GetInt16(0);
			}
			set
			{
				 this.Set(0, value);
			}
		}
		
		public int SeqNo
		{
			get
			{
				return this.GetInt32(1);
			}
			set
			{
				 this.Set(1, value);
			}
		}
		
		public System.DateTime StartDate
		{
			get
			{
				return this.GetDate(2);
			}
			set
			{
				 this.Set(2, value);
			}
		}
		
		public System.DateTime EndDate
		{
			get
			{
				return this.GetDate(3);
			}
			set
			{
				 this.Set(3, value);
			}
		}
		
		public bool DeleteAutomatically
		{
			get
			{
				return this.GetBoolean(4);
			}
			set
			{
				 this.Set(4, value);
			}
		}
		
		public string Subject
		{
			get
			{
				return this.Get(5);
			}
			set
			{
				this.Set(5, value);
			}
		}
		
		public string EventCategory
		{
			get
			{
				return this.Get(6);
			}
			set
			{
				this.Set(6, value);
			}
		}
		
		public string Link
		{
			get
			{
				return this.Get(7);
			}
			set
			{
				this.Set(7, value);
			}
		}
		
		public string Image
		{
			get
			{
				return this.Get(8);
			}
			set
			{
				this.Set(8, value);
			}
		}
		
		public string Document1
		{
			get
			{
				return this.Get(9);
			}
			set
			{
				this.Set(9, value);
			}
		}
		
		public string Document2
		{
			get
			{
				return this.Get(10);
			}
			set
			{
				this.Set(10, value);
			}
		}
		
		public string Document3
		{
			get
			{
				return this.Get(11);
			}
			set
			{
				this.Set(11, value);
			}
		}
		
		public string Document4
		{
			get
			{
				return this.Get(12);
			}
			set
			{
				this.Set(12, value);
			}
		}
		
		public string Document5
		{
			get
			{
				return this.Get(13);
			}
			set
			{
				this.Set(13, value);
			}
		}
		
		public string Headword1
		{
			get
			{
				return this.Get(14);
			}
			set
			{
				this.Set(14, value);
			}
		}
		
		public string Headword2
		{
			get
			{
				return this.Get(15);
			}
			set
			{
				this.Set(15, value);
			}
		}
		
		public string Headword3
		{
			get
			{
				return this.Get(16);
			}
			set
			{
				this.Set(16, value);
			}
		}
		
		public string Headword4
		{
			get
			{
				return this.Get(17);
			}
			set
			{
				this.Set(17, value);
			}
		}
		
		public string Headword5
		{
			get
			{
				return this.Get(18);
			}
			set
			{
				this.Set(18, value);
			}
		}
		
		public int RepID
		{
			get
			{
				return this.GetInt32(19);
			}
			set
			{
				 this.Set(19, value);
			}
		}
		
		public bool Critinterestgrp
		{
			get
			{
				return this.GetBoolean(20);
			}
			set
			{
				 this.Set(20, value);
			}
		}
		
		public bool Critinterests
		{
			get
			{
				return this.GetBoolean(21);
			}
			set
			{
				 this.Set(21, value);
			}
		}
		
		public bool Critcountry
		{
			get
			{
				return this.GetBoolean(22);
			}
			set
			{
				 this.Set(22, value);
			}
		}
		
		public bool Critarea
		{
			get
			{
				return this.GetBoolean(23);
			}
			set
			{
				 this.Set(23, value);
			}
		}
		
		public bool Critbranch
		{
			get
			{
				return this.GetBoolean(24);
			}
			set
			{
				 this.Set(24, value);
			}
		}
		
		public bool Critleadstatus
		{
			get
			{
				return this.GetBoolean(25);
			}
			set
			{
				 this.Set(25, value);
			}
		}
		
		public bool ActivityEvent
		{
			get
			{
				return this.GetBoolean(26);
			}
			set
			{
				 this.Set(26, value);
			}
		}
		
		public string FreeK1
		{
			get
			{
				return this.Get(27);
			}
			set
			{
				this.Set(27, value);
			}
		}
		
		public string FreeK2
		{
			get
			{
				return this.Get(28);
			}
			set
			{
				this.Set(28, value);
			}
		}
		
		public string FreeK3
		{
			get
			{
				return this.Get(29);
			}
			set
			{
				this.Set(29, value);
			}
		}
		
		public string FreeK4
		{
			get
			{
				return this.Get(30);
			}
			set
			{
				this.Set(30, value);
			}
		}
		
		public string FreeK5
		{
			get
			{
				return this.Get(31);
			}
			set
			{
				this.Set(31, value);
			}
		}
		
		public bool FreeL1
		{
			get
			{
				return this.GetBoolean(32);
			}
			set
			{
				 this.Set(32, value);
			}
		}
		
		public bool FreeL2
		{
			get
			{
				return this.GetBoolean(33);
			}
			set
			{
				 this.Set(33, value);
			}
		}
		
		public bool FreeL3
		{
			get
			{
				return this.GetBoolean(34);
			}
			set
			{
				 this.Set(34, value);
			}
		}
		
		public bool FreeL4
		{
			get
			{
				return this.GetBoolean(35);
			}
			set
			{
				 this.Set(35, value);
			}
		}
		
		public bool FreeL5
		{
			get
			{
				return this.GetBoolean(36);
			}
			set
			{
				 this.Set(36, value);
			}
		}
		
		public string FreeC1
		{
			get
			{
				return this.Get(37);
			}
			set
			{
				this.Set(37, value);
			}
		}
		
		public string FreeC2
		{
			get
			{
				return this.Get(38);
			}
			set
			{
				this.Set(38, value);
			}
		}
		
		public string Text
		{
			get
			{
				return this.Get(39);
			}
			set
			{
				this.Set(39, value);
			}
		}
		
		public System.DateTime New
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
		
		public System.DateTime Upd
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
		
		public short ActivityStatNo
		{
			get
			{
				return this.GetInt16(45);
			}
			set
			{
				 this.Set(45, value);
			}
		}
		
		public int ActivitySeqNo
		{
			get
			{
				return this.GetInt32(46);
			}
			set
			{
				 this.Set(46, value);
			}
		}
		
		public string Activity
		{
			get
			{
				return this.Get(47);
			}
			set
			{
				this.Set(47, value);
			}
		}
		
		public short Level
		{
			get
			{
				return this.GetInt16(48);
			}
			set
			{
				 this.Set(48, value);
			}
		}
		
		public int TenantNo
		{
			get
			{
				return this.GetInt32(4003);
			}
			set
			{
				 this.Set(4003, value);
			}
		}
		
		public int RepGrpID
		{
			get
			{
				return this.GetInt32(51);
			}
			set
			{
				 this.Set(51, value);
			}
		}
		
		public string Rep
		{
			get
			{
				return this.Get(52);
			}
			set
			{
				this.Set(52, value);
			}
		}
		
		public string RepGrp
		{
			get
			{
				return this.Get(53);
			}
			set
			{
				this.Set(53, value);
			}
		}
		
		[BusinessObjectField("Ref-Activity")]
		public string RefActivity
		{
			get
			{
				return this.Get(54);
			}
			set
			{
				this.Set(54, value);
			}
		}
		
		public System.TimeSpan NewTime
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
		
		public System.TimeSpan UpdTime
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
	}
	
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage()]
	[BusinessObject("WK", Vertical=update.Lib.Contracts.VerticalType.CI)]
	[BusinessObject("WT", Vertical=update.Lib.Contracts.VerticalType.HR)]
	[BusinessObject("WK", Vertical=update.Lib.Contracts.VerticalType.CB)]
	public class ExchRateTable : BusinessObjectBase
	{
		public ExchRateTable() : 
				base(BusinessObjectTools.GetInfoAreaService(typeof(ExchRateTable)))
		{
		}
		
		public ExchRateTable(IServiceLocator services) : 
				this(BusinessObjectTools.GetInfoAreaService(services, typeof(ExchRateTable)), (string)null)
		{
		}
		
		public ExchRateTable(IServiceLocator services, RecordId recordId) : 
				this(BusinessObjectTools.GetInfoAreaService(services, typeof(ExchRateTable)), recordId)
		{
		}
		
		public ExchRateTable(IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}
		
		public ExchRateTable(IInfoAreaService infoArea, RecordId recordId) : 
				base(infoArea, recordId)
		{
		}
		
		public ExchRateTable(IBusinessObject bo) : 
				base(bo)
		{
		}
		
		public override IBusinessObject CreateInstance()
		{
			return new ExchRateTable(InfoArea, (string)null);
		}
		
		public string Currency
		{
			get
			{
				return this.Get(4005);
			}
			set
			{
				this.Set(4005, value);
			}
		}
		
		public string BaseCurrency1
		{
			get
			{
				return this.Get(1);
			}
			set
			{
				this.Set(1, value);
			}
		}
		
		public string BaseCurrency2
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
		
		public double ConvFactor1
		{
			get
			{
				return this.GetDouble(3);
			}
			set
			{
				 this.Set(3, value);
			}
		}
		
		public double ConvFactor2
		{
			get
			{
				return this.GetDouble(4);
			}
			set
			{
				 this.Set(4, value);
			}
		}
		
		public System.DateTime Date
		{
			get
			{
				return this.GetDate(5);
			}
			set
			{
				 this.Set(5, value);
			}
		}
		
		public string Text
		{
			get
			{
				return this.Get(6);
			}
			set
			{
				this.Set(6, value);
			}
		}
		
		public System.DateTime New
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
		
		public System.DateTime Upd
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
		
		public int FreeN1
		{
			get
			{
				return this.GetInt32(12);
			}
			set
			{
				 this.Set(12, value);
			}
		}
		
		public System.TimeSpan NewTime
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
		
		public System.TimeSpan UpdTime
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
	}
}

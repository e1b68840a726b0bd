/*
 * Exposes records of info area "CT" as typed properties. Each getter and setter passes a fixed
 * field index to the BusinessObjectBase accessors. Constructors get the info-area service either
 * from the default lookup or from a supplied IServiceLocator. They then pass it, with an optional
 * record id or defaults name, to the base class, and every property reads and writes through that
 * base object.
 */
#pragma warning disable 1591

namespace update.Crm.BusinessObjects
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Extensions;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Services;
	

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("CT")]
	public class ContactTimes : BusinessObjectBase
	{
	    /// <summary>
	    /// Resolves "CT" without a locator. The locator overloads below resolve it from the given
	    /// services and chain to the IInfoAreaService constructors, so every path ends in a base
	    /// constructor.
	    /// </summary>
	    public ContactTimes() : base(BusinessObjectTools.GetInfoAreaService("CT")) { }
	    public ContactTimes(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "CT"), null) {}
	    public ContactTimes(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "CT"), recordId) {}
	    public ContactTimes(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
	    public ContactTimes(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
	    public ContactTimes(IBusinessObject bo) : base(bo) { }
	    /// <summary>
	    /// Returns a new instance bound to the same info area with no record id; the defaults name
	    /// falls back to null.
	    /// </summary>
	    public override IBusinessObject CreateInstance() { return new ContactTimes(InfoArea); }

		public short CoGrp {
			get { return this.GetInt16(0);} 
			set { this.Set(0, value);}
		}
	
		public int CoNo {
			// Int32 getters pass 0 as a second argument to GetInt32, while GetInt16, Get, GetTime,
			// GetDate and GetBoolean take only the index.
			get { return this.GetInt32(1, 0);} 
			set { this.Set(1, value);}
		}
	
		public short PeGrp {
			get { return this.GetInt16(2);} 
			set { this.Set(2, value);}
		}
	
		public int PeNo {
			get { return this.GetInt32(3, 0);} 
			set { this.Set(3, value);}
		}
	
		public short StatNo {
			get { return this.GetInt16(4);} 
			set { this.Set(4, value);}
		}
	
		public int SeqNo {
			get { return this.GetInt32(5, 0);} 
			set { this.Set(5, value);}
		}
	
		public int RepID {
			get { return this.GetInt32(6, 0);} 
			set { this.Set(6, value);}
		}
	
		public int RepGrpID {
			get { return this.GetInt32(7, 0);} 
			set { this.Set(7, value);}
		}
	
		/// <summary>
		/// The attribute ties this property to the field name "Type", since the property itself is
		/// named Type_.
		/// </summary>
		[BusinessObjectField("Type")]
		public string Type_ {
			get { return this.Get(8);} 
			set { this.Set(8, value);}
		}
	
		public string Weekday {
			get { return this.Get(9);} 
			set { this.Set(9, value);}
		}
	
		/// <summary>
		/// The morning, afternoon and time-period bounds are From/To pairs on adjacent indices
		/// 10-11, 12-13 and 14-15, read as TimeSpan. Nothing here checks that From comes before To.
		/// </summary>
		public TimeSpan MorningFrom {
			get { return this.GetTime(10);} 
			set { this.Set(10, value);}
		}
	
		public TimeSpan MorningTo {
			get { return this.GetTime(11);} 
			set { this.Set(11, value);}
		}
	
		public TimeSpan AfternoonFrom {
			get { return this.GetTime(12);} 
			set { this.Set(12, value);}
		}
	
		public TimeSpan AfternoonTo {
			get { return this.GetTime(13);} 
			set { this.Set(13, value);}
		}
	
		public TimeSpan TimePeriodFrom {
			get { return this.GetTime(14);} 
			set { this.Set(14, value);}
		}
	
		public TimeSpan TimePeriodTo {
			get { return this.GetTime(15);} 
			set { this.Set(15, value);}
		}
	
		public string Comment {
			get { return this.Get(16);} 
			set { this.Set(16, value);}
		}
	
		/// <summary>
		/// TenantNo uses index 4003, outside the 0 to 28 block used by the properties around it.
		/// </summary>
		public int TenantNo {
			get { return this.GetInt32(4003, 0);} 
			set { this.Set(4003, value);}
		}
	
		public string Rep {
			get { return this.Get(18);} 
			set { this.Set(18, value);}
		}
	
		public string RepGrp {
			get { return this.Get(19);} 
			set { this.Set(19, value);}
		}
	
		public string Company {
			get { return this.Get(20);} 
			set { this.Set(20, value);}
		}
	
		public string Person {
			get { return this.Get(21);} 
			set { this.Set(21, value);}
		}
	
		/// <summary>
		/// Indices 4010 to 4016 back New, Upd, Astnr, DelCd, CmCd, NewTime and UpdTime in all three
		/// classes here, so they are the same field slots in each.
		/// </summary>
		public System.DateTime New {
			get { return this.GetDate(4010);} 
			set { this.Set(4010, value);}
		}
	
		public System.DateTime Upd {
			get { return this.GetDate(4011);} 
			set { this.Set(4011, value);}
		}
	
		public bool DelCd {
			get { return this.GetBoolean(4013);} 
			set { this.Set(4013, value);}
		}
	
		public short Astnr {
			get { return this.GetInt16(4012);} 
			set { this.Set(4012, value);}
		}
	
		public bool CmCd {
			get { return this.GetBoolean(4014);} 
			set { this.Set(4014, value);}
		}
	
		/// <summary>
		/// VacationStart and VacationEnd use 27 and 28. Declaration order does not matter, because
		/// each property names its own index.
		/// </summary>
		public System.DateTime VacationStart {
			get { return this.GetDate(27);} 
			set { this.Set(27, value);}
		}
	
		public System.DateTime VacationEnd {
			get { return this.GetDate(28);} 
			set { this.Set(28, value);}
		}
	
		/// <summary>
		/// NewTime and UpdTime read 4015 and 4016 through GetTime as TimeSpan, separate from the
		/// DateTime values at 4010 and 4011.
		/// </summary>
		public System.TimeSpan NewTime {
			get { return this.GetTime(4015);} 
			set { this.Set(4015, value);}
		}
	
		public System.TimeSpan UpdTime {
			get { return this.GetTime(4016);} 
			set { this.Set(4016, value);}
		}
	}
}
#pragma warning restore 1591

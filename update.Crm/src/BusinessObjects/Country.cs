/*
 * Exposes records of info area "LA" as typed properties, each getter and setter passing a fixed
 * field index to BusinessObjectBase. Constructors resolve the info-area service by default or from
 * an IServiceLocator. They pass it, with an optional record id or defaults name, to the base
 * class. CreateInstance returns an empty object on the same area.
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
	[BusinessObject("LA")]
	public class Country : BusinessObjectBase
	{
	    /// <summary>
	    /// Resolves "LA" without a locator. The locator overloads resolve it from the given
	    /// services and chain to the IInfoAreaService constructors.
	    /// </summary>
	    public Country() : base(BusinessObjectTools.GetInfoAreaService("LA")) { }
	    public Country(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "LA"), null) {}
	    public Country(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "LA"), recordId) {}
	    public Country(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
	    public Country(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
	    public Country(IBusinessObject bo) : base(bo) { }
	    public override IBusinessObject CreateInstance() { return new Country(InfoArea); }

		/// <summary>
		/// C# forbids a member named like its enclosing type, so the property is Country_ and the
		/// attribute maps it back to the field name "Country".
		/// </summary>
		[BusinessObjectField("Country")]
		public string Country_ {
			get { return this.Get(0);} 
			set { this.Set(0, value);}
		}
	
		public string Code {
			get { return this.Get(1);} 
			set { this.Set(1, value);}
		}
	
		public string ForeignCountry {
			get { return this.Get(2);} 
			set { this.Set(2, value);}
		}
	
		public string TelPrefix {
			get { return this.Get(3);} 
			set { this.Set(3, value);}
		}
	
		/// <summary>
		/// Fee is read as a double at index 4.
		/// </summary>
		public double Fee {
			get { return this.GetDouble(4);} 
			set { this.Set(4, value);}
		}
	
		public string Lang {
			get { return this.Get(5);} 
			set { this.Set(5, value);}
		}
	
		public string Label {
			get { return this.Get(6);} 
			set { this.Set(6, value);}
		}
	
		public int RepID {
			get { return this.GetInt32(7, 0);} 
			set { this.Set(7, value);}
		}
	
		/// <summary>
		/// MatchLgth is a 16-bit value read with GetInt16 at index 8.
		/// </summary>
		public short MatchLgth {
			get { return this.GetInt16(8);} 
			set { this.Set(8, value);}
		}
	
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
		/// After the 4010 to 4014 properties, the indices resume at 14 through 17. No property in
		/// this class uses indices 9 to 13.
		/// </summary>
		public int RepGrpID {
			get { return this.GetInt32(14, 0);} 
			set { this.Set(14, value);}
		}
	
		public string Rep {
			get { return this.Get(15);} 
			set { this.Set(15, value);}
		}
	
		public string RepGrp {
			get { return this.Get(16);} 
			set { this.Set(16, value);}
		}
	
		/// <summary>
		/// Calendar is stored as a plain string at index 17.
		/// </summary>
		public string Calendar {
			get { return this.Get(17);} 
			set { this.Set(17, value);}
		}
	
		/// <summary>
		/// NewTime and UpdTime read 4015 and 4016 as TimeSpan, separate from the DateTime values
		/// New and Upd.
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

/*
 * Exposes records of info area "B3" as typed properties, each passing a field index to the
 * BusinessObjectBase accessors. The two BusinessObject attributes register the class for that one
 * info area under both the Fibu and the Time vertical. Constructors resolve the info-area service
 * and pass it, with an optional record id or defaults name, to the base class.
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
	
	using update.Crm.Schema;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("B3", Vertical = VerticalType.Fibu)]
	[BusinessObject("B3", Vertical = VerticalType.Time)]
	public class CostCentre : BusinessObjectBase
	{
	    /// <summary>
	    /// Resolves "B3" without a locator. The locator overloads resolve it from the given
	    /// services and chain to the IInfoAreaService constructors.
	    /// </summary>
	    public CostCentre() : base(BusinessObjectTools.GetInfoAreaService("B3")) { }
	    public CostCentre(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "B3"), null) {}
	    public CostCentre(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "B3"), recordId) {}
	    public CostCentre(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
	    public CostCentre(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
	    public CostCentre(IBusinessObject bo) : base(bo) { }
	    /// <summary>
	    /// Creates an empty CostCentre on the same info area; no field values are carried over.
	    /// </summary>
	    public override IBusinessObject CreateInstance() { return new CostCentre(InfoArea); }

		public string ContactType {
			get { return this.Get(0);} 
			set { this.Set(0, value);}
		}
	
		public int RepID {
			get { return this.GetInt32(1, 0);} 
			set { this.Set(1, value);}
		}
	
		public string Unit {
			get { return this.Get(2);} 
			set { this.Set(2, value);}
		}
	
		/// <summary>
		/// CostUnitRate is read with GetDouble. The Currency string at 4005 is a separate field,
		/// and no currency is applied to the rate here.
		/// </summary>
		public double CostUnitRate {
			get { return this.GetDouble(3);} 
			set { this.Set(3, value);}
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
		/// Currency uses 4005, in the high range near 4010 to 4016 rather than after CostUnitRate
		/// at 3.
		/// </summary>
		public string Currency {
			get { return this.Get(4005);} 
			set { this.Set(4005, value);}
		}
	
		/// <summary>
		/// RepGrpID, Rep and RepGrp take their indices from CostCentreFieldIds in update.Crm.Schema
		/// rather than from literals, which is why that namespace is imported. Changing those
		/// constants moves all three properties.
		/// </summary>
		public int RepGrpID {
			get { return this.GetInt32(CostCentreFieldIds.RepGrpID, 0);} 
			set { this.Set(CostCentreFieldIds.RepGrpID, value);}
		}
	
		public string Rep {
			get { return this.Get(CostCentreFieldIds.Rep);} 
			set { this.Set(CostCentreFieldIds.Rep, value);}
		}
	
		public string RepGrp {
			get { return this.Get(CostCentreFieldIds.RepGrp);} 
			set { this.Set(CostCentreFieldIds.RepGrp, value);}
		}
	
		/// <summary>
		/// NewTime and UpdTime, at 4015 and 4016, are TimeSpan values kept apart from the DateTime
		/// values New and Upd.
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

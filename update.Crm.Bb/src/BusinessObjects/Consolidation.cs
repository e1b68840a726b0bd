/*
 * Maps a record of the info area with code "KS" onto typed properties. Each property is tied to
 * one field number: its getter reads that field with a typed helper (GetInt16, GetDouble,
 * GetPercent, GetDate, GetBoolean, GetTime, or Get for strings), and its setter writes it with
 * Set. Unlike the sibling classes, it derives straight from BusinessObjectBase, so all behavior
 * beyond these properties and the constructors comes from that base. Constructors resolve the "KS"
 * info area service, either directly or through a service locator, and forward it with a defaults
 * name or a record id. CreateInstance returns a fresh object of this class on the same info area.
 */
#pragma warning disable CS1591

using update.Crm.Extensions;

namespace update.Crm.Bb.BusinessObjects
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	[global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("KS", Vertical = global::update.Lib.Contracts.VerticalType.Bb)]
	public class Consolidation : global::update.Crm.BusinessObjects.BusinessObjectBase
	{
		/// <summary>
		/// Passes only the service to the base, whereas the siblings' parameterless constructors
		/// also pass null. The base constructor chosen here takes a single argument.
		/// </summary>
		public Consolidation() : 
				base(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("KS"))
		{
		}

		public Consolidation(global::update.Lib.Contracts.Services.IServiceLocator services) : 
				this(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "KS"), null)
		{
		}

		public Consolidation(global::update.Lib.Contracts.Services.IServiceLocator services, global::update.Crm.Contracts.RecordId recordId) : 
				this(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "KS"), recordId)
		{
		}

		public Consolidation(global::update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}

		public Consolidation(global::update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, global::update.Crm.Contracts.RecordId recordId) : 
				base(infoArea, recordId)
		{
		}

		public Consolidation(global::update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : 
				base(bo)
		{
		}

		/// <summary>
		/// Only InfoArea is handed on, so the new object starts without this one's field values or
		/// record id.
		/// </summary>
		public override global::update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
		{
			return new global::update.Crm.Bb.BusinessObjects.Consolidation(this.InfoArea, null);
		}
		
		public short Year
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
		
		/// <summary>
		/// Field numbers are not contiguous: this property uses 4005 while its neighbours use 0 and
		/// 2. The number in each accessor, not the order of the properties, decides which field is
		/// touched.
		/// </summary>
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
		
		public string ProdGrp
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
		
		public string Product
		{
			get
			{
				return this.Get(3);
			}
			set
			{
				this.Set(3, value);
			}
		}
		
		public global::System.DateTime Date
		{
			get
			{
				return this.GetDate(4);
			}
			set
			{
				this.Set(4, value);
			}
		}
		
		public double Revenue
		{
			get
			{
				return this.GetDouble(5);
			}
			set
			{
				this.Set(5, value);
			}
		}
		
		public double DiscP
		{
			get
			{
				return this.GetPercent(6);
			}
			set
			{
				this.Set(6, value);
			}
		}
		
		public double Discnt
		{
			get
			{
				return this.GetDouble(7);
			}
			set
			{
				this.Set(7, value);
			}
		}
		
		public double MarginP
		{
			get
			{
				return this.GetPercent(8);
			}
			set
			{
				this.Set(8, value);
			}
		}
		
		public double Margin
		{
			get
			{
				return this.GetDouble(9);
			}
			set
			{
				this.Set(9, value);
			}
		}
		
		public double PlannedSales
		{
			get
			{
				return this.GetDouble(10);
			}
			set
			{
				this.Set(10, value);
			}
		}
		
		/// <summary>
		/// The attribute carries the field name "Actual-PlannedSales", whose hyphen a C# property
		/// name cannot hold.
		/// </summary>
		[global::update.Crm.BusinessObjects.BusinessObjectFieldAttribute("Actual-PlannedSales")]
		public double ActualPlannedSales
		{
			get
			{
				return this.GetDouble(11);
			}
			set
			{
				this.Set(11, value);
			}
		}
		
		[global::update.Crm.BusinessObjects.BusinessObjectFieldAttribute("Actual-PlannedSalesP")]
		public double ActualPlannedSalesP
		{
			get
			{
				return this.GetPercent(12);
			}
			set
			{
				this.Set(12, value);
			}
		}
		
		public string Text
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
		
		public string Calculation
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
		
		public global::System.DateTime New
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
		
		public global::System.DateTime Upd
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
		
		/// <summary>
		/// Declared after DelCd, although its field 4012 comes before DelCd's 4013. Access goes by
		/// number, so the order of declaration has no effect.
		/// </summary>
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
		
		public short CoGrp
		{
			get
			{
				return this.GetInt16(20);
			}
			set
			{
				this.Set(20, value);
			}
		}

		public int CoNo
		{
			get
			{
				return this.GetInt32(21);
			}
			set
			{
				this.Set(21, value);
			}
		}
		
		/// <summary>
		/// These TimeSpan values are read with GetTime and sit beside the DateTime properties New
		/// and Upd, which use GetDate.
		/// </summary>
		public global::System.TimeSpan NewTime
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
		
		public global::System.TimeSpan UpdTime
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
#pragma warning restore CS1591

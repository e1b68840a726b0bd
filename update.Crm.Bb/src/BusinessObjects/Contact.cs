/*
 * Extends the inherited Contact object for the info area with code "MA" with further typed
 * properties, each bound to one fixed field number. The getter converts the stored value with a
 * helper such as GetInt16, GetInt32, GetBoolean or GetTime, or returns it as a string through Get.
 * The setter writes it back with Set at the same number. The constructors only choose how the "MA"
 * info area service is obtained, directly or from a service locator, and hand it with a defaults
 * name or a record id to the base class. CreateInstance produces another object of this subclass
 * on the same info area.
 */
#pragma warning disable CS1591

using update.Crm.Extensions;

namespace update.Crm.Bb.BusinessObjects
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	[global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("MA", Vertical = global::update.Lib.Contracts.VerticalType.Bb)]
	public class Contact : global::update.Crm.BusinessObjects.Contact
	{
		/// <summary>
		/// This overload calls GetInfoAreaService with the code alone. The next two ask the given
		/// service locator and then chain to the infoArea constructors in this class.
		/// </summary>
		public Contact() : 
				base(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("MA"), null)
		{
		}

		public Contact(global::update.Lib.Contracts.Services.IServiceLocator services) : 
				this(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "MA"), null)
		{
		}

		public Contact(global::update.Lib.Contracts.Services.IServiceLocator services, global::update.Crm.Contracts.RecordId recordId) : 
				this(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "MA"), recordId)
		{
		}

		public Contact(global::update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}

		public Contact(global::update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, global::update.Crm.Contracts.RecordId recordId) : 
				base(infoArea, recordId)
		{
		}

		public Contact(global::update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : 
				base(bo)
		{
		}

		/// <summary>
		/// Passing null along with InfoArea yields a new object with none of this instance's
		/// values. Returning this subclass keeps the extra properties available on it.
		/// </summary>
		public override global::update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
		{
			return new global::update.Crm.Bb.BusinessObjects.Contact(this.InfoArea, null);
		}
		
		public string ProdGrp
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
		
		public string ActivType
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
		
		public string SalesStage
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
		
		/// <summary>
		/// Fields 33 and 34 form one short and int pair, and fields 37 and 38 form a second pair
		/// with nearly the same names. Keep the plural and singular names with their own numbers
		/// when editing.
		/// </summary>
		public short ProjectsStatNo
		{
			get
			{
				return this.GetInt16(33);
			}
			set
			{
				this.Set(33, value);
			}
		}

		public int ProjectsSeqNo
		{
			get
			{
				return this.GetInt32(34);
			}
			set
			{
				this.Set(34, value);
			}
		}
		
		public short ProjectStatNo
		{
			get
			{
				return this.GetInt16(37);
			}
			set
			{
				this.Set(37, value);
			}
		}

		public int ProjectSeqNo
		{
			get
			{
				return this.GetInt32(38);
			}
			set
			{
				this.Set(38, value);
			}
		}
		
		public string SatisfLevel
		{
			get
			{
				return this.Get(43);
			}
			set
			{
				this.Set(43, value);
			}
		}
		
		public short AccSwitch
		{
			get
			{
				return this.GetInt16(52);
			}
			set
			{
				this.Set(52, value);
			}
		}
		
		public string Project
		{
			get
			{
				return this.Get(68);
			}
			set
			{
				this.Set(68, value);
			}
		}
		
		public string ProjZip
		{
			get
			{
				return this.Get(69);
			}
			set
			{
				this.Set(69, value);
			}
		}
		
		public string ProjCity
		{
			get
			{
				return this.Get(70);
			}
			set
			{
				this.Set(70, value);
			}
		}
		
		public string ConstrProject
		{
			get
			{
				return this.Get(79);
			}
			set
			{
				this.Set(79, value);
			}
		}
		
		public string AddrProvNo
		{
			get
			{
				return this.Get(80);
			}
			set
			{
				this.Set(80, value);
			}
		}
		
		public string Department
		{
			get
			{
				return this.Get(81);
			}
			set
			{
				this.Set(81, value);
			}
		}
		
		public string BusinessArea2
		{
			get
			{
				return this.Get(82);
			}
			set
			{
				this.Set(82, value);
			}
		}
		
		public string BusinessArea3
		{
			get
			{
				return this.Get(83);
			}
			set
			{
				this.Set(83, value);
			}
		}
		
		public string ProdGr2
		{
			get
			{
				return this.Get(84);
			}
			set
			{
				this.Set(84, value);
			}
		}
		
		public string ProdGr3
		{
			get
			{
				return this.Get(85);
			}
			set
			{
				this.Set(85, value);
			}
		}
		
		public string CustOfferNo
		{
			get
			{
				return this.Get(86);
			}
			set
			{
				this.Set(86, value);
			}
		}
		
		public string CustOrderNo
		{
			get
			{
				return this.Get(87);
			}
			set
			{
				this.Set(87, value);
			}
		}
		
		/// <summary>
		/// A boolean field read through GetBoolean, while the string fields around it use plain
		/// Get.
		/// </summary>
		public bool Movable
		{
			get
			{
				return this.GetBoolean(95);
			}
			set
			{
				this.Set(95, value);
			}
		}
		
		public string Evaluation
		{
			get
			{
				return this.Get(98);
			}
			set
			{
				this.Set(98, value);
			}
		}
		
		public string ProblemGroup
		{
			get
			{
				return this.Get(104);
			}
			set
			{
				this.Set(104, value);
			}
		}
		
		public string Problem
		{
			get
			{
				return this.Get(105);
			}
			set
			{
				this.Set(105, value);
			}
		}
		
		/// <summary>
		/// Freetime1 and Freetime2 read fields 141 and 142 as TimeSpan through GetTime; they are
		/// the only TimeSpan properties in this class.
		/// </summary>
		public global::System.TimeSpan Freetime1
		{
			get
			{
				return this.GetTime(141);
			}
			set
			{
				this.Set(141, value);
			}
		}

		public global::System.TimeSpan Freetime2
		{
			get
			{
				return this.GetTime(142);
			}
			set
			{
				this.Set(142, value);
			}
		}
	}
}
#pragma warning restore CS1591

#pragma warning disable CS1591

using update.Crm.Extensions;

namespace update.Crm.Bb.BusinessObjects
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	[global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("KD", Vertical = global::update.Lib.Contracts.VerticalType.Bb)]
	public class Conditions : global::update.Crm.BusinessObjects.Conditions
	{
		/// <summary>
		/// Resolves the service from the code alone, while the two overloads below ask the given
		/// service locator.
		/// </summary>
		public Conditions() : 
				base(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("KD"), null)
		{
		}

		public Conditions(global::update.Lib.Contracts.Services.IServiceLocator services) : 
				this(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "KD"), null)
		{
		}

		public Conditions(global::update.Lib.Contracts.Services.IServiceLocator services, global::update.Crm.Contracts.RecordId recordId) : 
				this(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "KD"), recordId)
		{
		}

		public Conditions(global::update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}

		public Conditions(global::update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, global::update.Crm.Contracts.RecordId recordId) : 
				base(infoArea, recordId)
		{
		}

		public Conditions(global::update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : 
				base(bo)
		{
		}

		/// <summary>
		/// Only InfoArea is passed on, so the new instance carries none of this one's field values
		/// or record id. Returning the Bb subclass keeps these typed properties available on it.
		/// </summary>
		public override global::update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
		{
			return new global::update.Crm.Bb.BusinessObjects.Conditions(this.InfoArea, null);
		}
		
		public string ProdGrp
		{
			get
			{
				return this.Get(0);
			}
			set
			{
				this.Set(0, value);
			}
		}
		
		public string Product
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
		
		/// <summary>
		/// The getter and the setter both use field 4; changing the number in only one of them
		/// would read a different field than the one written.
		/// </summary>
		public int CondSerNo
		{
			get
			{
				return this.GetInt32(4);
			}
			set
			{
				this.Set(4, value);
			}
		}
		
		public double DiscP
		{
			get
			{
				return this.GetPercent(5);
			}
			set
			{
				this.Set(5, value);
			}
		}
		
		public double MaxDiscntP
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
		
		public global::System.DateTime ValidFrom
		{
			get
			{
				return this.GetDate(8);
			}
			set
			{
				this.Set(8, value);
			}
		}
		
		public bool CheckCorpPrice
		{
			get
			{
				return this.GetBoolean(9);
			}
			set
			{
				this.Set(9, value);
			}
		}
		
		public string KD2VFixedPrice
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
		
		public short CoGrp
		{
			get
			{
				return this.GetInt16(39);
			}
			set
			{
				this.Set(39, value);
			}
		}

		public int CoNo
		{
			get
			{
				return this.GetInt32(40);
			}
			set
			{
				this.Set(40, value);
			}
		}
	}
}
#pragma warning restore CS1591

using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.Bb.BusinessObjects
{
	/// <summary>
	/// Item-specific data for sales territory
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("VA", Vertical = update.Lib.Contracts.VerticalType.Bb)]
	public class SalesSectorItem : update.Crm.BusinessObjects.SalesSectorItem
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SalesSectorItem() : base(BusinessObjectTools.GetInfoAreaService("VA"))
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="services">Services</param>
		public SalesSectorItem(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "VA"))
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="services">Services</param>
		/// <param name="recordId">Record identifier</param>
		public SalesSectorItem(IServiceLocator services, global::update.Crm.Contracts.RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "VA"), recordId)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="infoArea">InfoArea service instance</param>
		/// <param name="defaultsName">Defaults sheet name (optional)</param>
		public SalesSectorItem(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="infoArea">InfoArea service instance</param>
		/// <param name="recordId">Record identifier</param>
		public SalesSectorItem(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bo">Business object instance</param>
		public SalesSectorItem(IBusinessObject bo) : base(bo)
		{
		}

		/// <summary>
		/// Creates a new instance of the business object
		/// </summary>
		public override IBusinessObject CreateInstance()
		{
			return new SalesSectorItem(this.InfoArea);
		}

		/// <summary>
		/// Gets or sets the 'Product category'-field.
		/// </summary>
        public string ProductCategory
        {
		    get { return this.Get(18); }
		    set { this.Set(18, value); }
        }

		/// <summary>
		/// Gets or sets the 'Product group'-field.
		/// </summary>
        public string ProdGrp
        {
		    get { return this.Get(19); }
		    set { this.Set(19, value); }
        }

		/// <summary>
		/// Gets or sets the 'Product'-field.
		/// </summary>
        public string Product
        {
		    get { return this.Get(20); }
		    set { this.Set(20, value); }
        }

	}
}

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
	/// Company-specific data for sales territory
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("VF", Vertical = update.Lib.Contracts.VerticalType.Bb)]
	public class SalesSectorCo : update.Crm.BusinessObjects.SalesSectorCo
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SalesSectorCo() : base(BusinessObjectTools.GetInfoAreaService("VF"))
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="services">Services</param>
		public SalesSectorCo(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "VF"))
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="services">Services</param>
		/// <param name="recordId">Record identifier</param>
		public SalesSectorCo(IServiceLocator services, global::update.Crm.Contracts.RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "VF"), recordId)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="infoArea">InfoArea service instance</param>
		/// <param name="defaultsName">Defaults sheet name (optional)</param>
		public SalesSectorCo(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="infoArea">InfoArea service instance</param>
		/// <param name="recordId">Record identifier</param>
		public SalesSectorCo(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bo">Business object instance</param>
		public SalesSectorCo(IBusinessObject bo) : base(bo)
		{
		}

		/// <summary>
		/// Creates a new instance of the business object
		/// </summary>
		public override IBusinessObject CreateInstance()
		{
			return new SalesSectorCo(this.InfoArea);
		}

		/// <summary>
		/// Gets or sets the 'Payment condition'-field.
		/// </summary>
        public string PaymCond
        {
		    get { return this.Get(8); }
		    set { this.Set(8, value); }
        }

		/// <summary>
		/// Gets or sets the 'Local Pricelist'-field.
		/// </summary>
        public string CorpPriceList
        {
		    get { return this.Get(11); }
		    set { this.Set(11, value); }
        }

	}
}

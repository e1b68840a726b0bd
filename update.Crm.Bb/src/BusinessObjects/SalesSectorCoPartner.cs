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
	[global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("VP", Vertical = update.Lib.Contracts.VerticalType.Bb)]
	public class SalesSectorCoPartner : update.Crm.BusinessObjects.SalesSectorCoPartner
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SalesSectorCoPartner() : base(BusinessObjectTools.GetInfoAreaService(typeof(SalesSectorCoPartner)))
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="services">Services</param>
		public SalesSectorCoPartner(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, typeof(SalesSectorCoPartner)))
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="services">Services</param>
		/// <param name="recordId">Record identifier</param>
		public SalesSectorCoPartner(IServiceLocator services, global::update.Crm.Contracts.RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, typeof(SalesSectorCoPartner)), recordId)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="infoArea">InfoArea service instance</param>
		/// <param name="defaultsName">Defaults sheet name (optional)</param>
		public SalesSectorCoPartner(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="infoArea">InfoArea service instance</param>
		/// <param name="recordId">Record identifier</param>
		public SalesSectorCoPartner(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bo">Business object instance</param>
		public SalesSectorCoPartner(IBusinessObject bo) : base(bo)
		{
		}

		/// <summary>
		/// Creates a new instance of the business object
		/// </summary>
		public override IBusinessObject CreateInstance()
		{
			return new SalesSectorCoPartner(this.InfoArea);
		}

		/// <summary>
		/// Gets or sets the 'Qualification'-field.
		/// </summary>
        public string Qualification
        {
		    get { return this.Get(25); }
		    set { this.Set(25, value); }
        }

	}
}

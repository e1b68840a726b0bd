using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Data structure to pass to the CatalogMaintenanceService
	/// </summary>
	public class CatalogMaintenanceRequest
	{
		/// <summary>
		/// BusinessObjects to create (only IDs will be set)
		/// </summary>
		public IList<IBusinessObject> CatalogServiceBusinessObjects { get; set; }

		/// <summary>
		/// The ExternalStationNumber to preventing double numbers when replicating
		/// </summary>
		public long ExternalStationNumber { get; set; }
	}
}

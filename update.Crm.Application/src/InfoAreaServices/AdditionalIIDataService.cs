/*
 * Registers a service for the AdditionalIIData info area with no behaviour beyond
 * InfoAreaServiceBase. The one-argument constructor supplies InfoAreaIds.AdditionalIIData as the
 * info area id.
 */
namespace update.Crm.InfoAreaServices
{
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Schema;

	[InfoAreaService(InfoAreaIds.AdditionalIIData)]
	public class AdditionalIIDataService : InfoAreaServiceBase
	{
		#region Constructors

		public AdditionalIIDataService(update.Lib.Contracts.Services.IServiceLocator service, string infoAreaId)
			:
			base(service, infoAreaId)
		{
		}
		public AdditionalIIDataService(update.Lib.Contracts.Services.IServiceLocator service)
			:
			this(service, InfoAreaIds.AdditionalIIData)
		{
		}

		#endregion
	}
}

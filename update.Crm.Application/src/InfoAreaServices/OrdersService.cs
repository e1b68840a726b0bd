/*
 * Order service that adds only IAssignedToRep to InfoAreaServiceBase, naming OrderFieldIds.RepID
 * as its rep field.
 */
namespace update.Crm.InfoAreaServices
{
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Schema;

	[InfoAreaService(InfoAreaIds.Orders)]
	public class OrdersService : InfoAreaServiceBase, IAssignedToRep
	{
		#region Constructors

		public OrdersService(update.Lib.Contracts.Services.IServiceLocator service, string infoAreaId)
			:
			base(service, infoAreaId)
		{
		}
		public OrdersService(update.Lib.Contracts.Services.IServiceLocator service)
			:
			this(service, InfoAreaIds.Orders)
		{
		}

		#endregion

		#region Implementation of IAssignedToRep

		/// <summary>
		/// Virtual, so a subclass can name a different rep field.
		/// </summary>
		public virtual int RepFieldId
		{
			get { return OrderFieldIds.RepID; }
		}

		#endregion
	}
}

/*
 * Adds a delete whose reach over recurring appointments is chosen by a scope, on top of
 * InfoAreaServiceBase.
 */
namespace update.Crm.InfoAreaServices
{
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Schema;

	[InfoAreaService(InfoAreaIds.AppointmentParticipants)]
	public class AppointmentParticipantsService : InfoAreaServiceBase
	{
		#region Constructors

		public AppointmentParticipantsService(update.Lib.Contracts.Services.IServiceLocator service, string infoAreaId)
			:
			base(service, infoAreaId)
		{
		}
		public AppointmentParticipantsService(update.Lib.Contracts.Services.IServiceLocator service)
			:
			this(service, InfoAreaIds.AppointmentParticipants)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// For Occurrence and Inclusive, the bits in 0x300000 are cleared and then 0x100000 or
		/// 0x200000 is set, so only one of the two is on. Any other scope leaves Flags as the
		/// command was created.
		/// </summary>
		public virtual void Delete(Contracts.RecordId recordId, RecurringOperationScope scope)
		{
			var cmd = CreateCommand<IDeleteCommand>();
			cmd.RecordId = recordId;
			switch (scope)
			{
				case RecurringOperationScope.Occurrence:
					cmd.Flags &= ~0x300000;
					cmd.Flags |= 0x100000;
					break;
				case RecurringOperationScope.Inclusive:
					cmd.Flags &= ~0x300000;
					cmd.Flags |= 0x200000;
					break;
			}
			cmd.Execute();
		}

		#endregion
	}
}

namespace update.Crm.InfoAreaServices
{
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Contracts.Schema;
	using update.Crm.Extensions;
	using update.Crm.Schema;

	[InfoAreaService(InfoAreaIds.Todos)]
	sealed class TodosService : InfoAreaServiceBase, IDateTimeIntervalInfoArea, IAssignedToRep
	{
		/// <summary>
		/// Shared by every instance: start date 9, start time 10, end date 11, end time 12.
		/// </summary>
		static DateTimeIntervalFieldIds _fields = new DateTimeIntervalFieldIds
		{
			StartDateFieldId = 9, 
			StartTimeFieldId = 10, 
			EndDateFieldId = 11, 
			EndTimeFieldId = 12
		};
		public TodosService(update.Lib.Contracts.Services.IServiceLocator service, string infoAreaId)
			:
			base(service, infoAreaId)
		{
		}
		public TodosService(update.Lib.Contracts.Services.IServiceLocator service)
			:
			this(service, InfoAreaIds.Todos)
		{
		}

		#region IAssignedToRep Members

		public int RepFieldId
		{
			get { return 0; }
		}

		#endregion

		#region IDateTimeIntervalInfoArea Members

		DateTimeIntervalFieldIds IDateTimeIntervalInfoArea.FieldIds
		{
			get { return _fields.Clone(); }
		}

		/// <summary>
		/// Explicit implementation, so GetStart and GetEnd can be called only through an
		/// IDateTimeIntervalInfoArea reference, unlike the public methods on the absence and
		/// contact services.
		/// </summary>
		System.DateTime IDateTimeIntervalInfoArea.GetStart(update.Crm.Contracts.BusinessObjects.IBusinessObject bo)
		{
			return bo.GetStartDateTime(_fields);
		}

		System.DateTime IDateTimeIntervalInfoArea.GetEnd(update.Crm.Contracts.BusinessObjects.IBusinessObject bo)
		{
			return bo.GetEndDateTime(_fields);
		}

		#endregion
	}
}

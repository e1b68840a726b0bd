/*
 * Maps absence records onto the date-time interval contract. It passes a fixed set of start and
 * end date and time field ids to the GetStartDateTime and GetEndDateTime extensions, which read
 * those fields from a given business object.
 */
namespace update.Crm.InfoAreaServices
{
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Contracts.Schema;
	using update.Crm.Extensions;
	using update.Crm.Schema;

	[InfoAreaService(InfoAreaIds.Absences)]
	sealed class AbsencesService : InfoAreaServiceBase, IDateTimeIntervalInfoArea
	{
		/// <summary>
		/// Static, so every instance shares one set of ids: start date 5, start time 6, end date
		/// 24, end time 25.
		/// </summary>
		static DateTimeIntervalFieldIds _fields = new DateTimeIntervalFieldIds
		{
			StartDateFieldId = 5, 
			StartTimeFieldId = 6, 
			EndDateFieldId = 24, 
			EndTimeFieldId = 25
		};

		public AbsencesService(update.Lib.Contracts.Services.IServiceLocator service, string infoAreaId)
			: base(service, infoAreaId)
		{ }
		public AbsencesService(update.Lib.Contracts.Services.IServiceLocator service)
			: this(service, InfoAreaIds.Absences)
		{ }

		#region IDateTimeIntervalInfoArea Members

		/// <summary>
		/// Callers get the result of _fields.Clone(), not the static reference that GetStart and
		/// GetEnd read.
		/// </summary>
		DateTimeIntervalFieldIds IDateTimeIntervalInfoArea.FieldIds
		{
			get { return _fields.Clone(); }
		}

		public System.DateTime GetStart(IBusinessObject bo)
		{
			return bo.GetStartDateTime(_fields);
		}

		public System.DateTime GetEnd(IBusinessObject bo)
		{
			return bo.GetEndDateTime(_fields);
		}

		#endregion
	}
}

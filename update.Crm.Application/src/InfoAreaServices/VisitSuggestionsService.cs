/*
 * Gives the SV info area a date-and-time interval. Unlike the other interval services, it has time
 * fields 16 and 18 beside date fields 15 and 17.
 */
namespace update.Crm.InfoAreaServices
{
	using System;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.Extensions;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Contracts.Services;
    using update.Crm.Extensions;
    using update.Lib.Contracts.Annotations;
	using update.Lib.Contracts.Services;

	[InfoAreaService("SV")]
	sealed class VisitSuggestionsService : InfoAreaServiceBase, IDateTimeIntervalInfoArea
	{
		public VisitSuggestionsService([NotNull] IServiceLocator service, string infoAreaId)
            : base(service, infoAreaId)
		{

		}

		public VisitSuggestionsService([NotNull] IServiceLocator service)
            : this(service, "SV")
		{

		}

		#region IDateTimeIntervalInfoArea Members

		static readonly DateTimeIntervalFieldIds _fields = new DateTimeIntervalFieldIds
		{
			StartDateFieldId = 15,
			StartTimeFieldId = 16,
			EndDateFieldId = 17,
			EndTimeFieldId = 18
		};
		
		DateTimeIntervalFieldIds IDateTimeIntervalInfoArea.FieldIds
		{
			get { return _fields.Clone(); }
		}

		public DateTime GetStart(IBusinessObject bo)
		{
			// The start and end values are built by the GetStartDateTime and GetEndDateTime
			// extensions from the whole field set, and no day is added here.
			return bo.GetStartDateTime(_fields);
		}

		public DateTime GetEnd(IBusinessObject bo)
		{
			return bo.GetEndDateTime(_fields);
		}

		#endregion
	}
}

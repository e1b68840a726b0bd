/*
 * Gives the CM info area a date interval read from date field 5 for the start and date field 6 for
 * the end. When the end is empty, the start date is used instead.
 */
namespace update.Crm.InfoAreaServices
{
	using System;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Contracts.Services;
	using update.Crm.Extensions;
	using update.Lib.Contracts.Annotations;
	using update.Lib.Contracts.Services;

	[InfoAreaService("CM")]
	sealed class CampaignService : InfoAreaServiceBase, IDateTimeIntervalInfoArea
	{
		public CampaignService([NotNull] IServiceLocator service, string infoAreaId)
            : base(service, infoAreaId)
		{

		}

		public CampaignService([NotNull] IServiceLocator service)
            : this(service, "CM")
		{

		}

		#region IDateTimeIntervalInfoArea Members

		static readonly DateTimeIntervalFieldIds _fields = new DateTimeIntervalFieldIds
		{
			StartDateFieldId = 5,
			StartTimeFieldId = -1,
			EndDateFieldId = 6,
			EndTimeFieldId = -1
		};
		
		/// <summary>
		/// Because this is an explicit implementation, the field IDs are reachable only through an
		/// IDateTimeIntervalInfoArea reference, and each read returns a Clone of the static set.
		/// </summary>
		DateTimeIntervalFieldIds IDateTimeIntervalInfoArea.FieldIds
		{
			get { return _fields.Clone(); }
		}
		
		public DateTime GetStart(IBusinessObject bo)
		{
			return bo.GetDate(_fields.StartDateFieldId);
		}

		public DateTime GetEnd(IBusinessObject bo)
		{
			var endDate = bo.IsEmpty(_fields.EndDateFieldId) ? GetStart(bo) : bo.GetDate(_fields.EndDateFieldId);
			// The extra day keeps the end date inside the interval: start and end both on day D
			// give D to D+1.
			return endDate.AddDays(1);
		}

		#endregion
	}
}

/*
 * Gives the VR info area a date interval taken from date field 2 for the start and date field 3
 * for the end, with no time fields.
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

	[InfoAreaService("VR")]
	sealed class SalesCycleService : InfoAreaServiceBase, IDateTimeIntervalInfoArea
	{
		public SalesCycleService([NotNull] IServiceLocator service, string infoAreaId)
            : base(service, infoAreaId)
		{
		}

		public SalesCycleService([NotNull] IServiceLocator service)
            : this(service, "VR")
        {
        }
        
        #region IDateTimeIntervalInfoArea Members

		readonly static DateTimeIntervalFieldIds _fields = new DateTimeIntervalFieldIds
		{
			StartDateFieldId = 2,
			StartTimeFieldId = -1,
			EndDateFieldId = 3,
			EndTimeFieldId = -1
		};
		
		/// <summary>
		/// Because this is an explicit implementation, it is reachable only through
		/// IDateTimeIntervalInfoArea, and each read returns a Clone of the static set.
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
			// An empty end date falls back to the start date, and one day is added. A start on day
			// D with no end gives D to D+1.
			var end = bo.IsEmpty(_fields.EndDateFieldId) ? GetStart(bo) : bo.GetDate(_fields.EndDateFieldId);
			return end.AddDays(1);
		}
		
		#endregion
	}
}

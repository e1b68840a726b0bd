using System;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts.Services;

namespace update.Crm.Services.Calendar
{
	/// <summary>
	/// Calendar helpers over CRM records.
	/// </summary>
	public static class CalendarTools
	{
		/// <summary>
		/// When a record starts in the calendar: an appointment's (MA) date and time, a to-do's (TD) start date and time, and
		/// for any other record the date and time it was created.
		/// </summary>
		public static DateTime GetStartOf(IServiceLocator services, RecordUid uid)
		{
			switch (uid.InfoAreaId)
			{
				case "MA":
					return Read(services, uid, ContactFieldIds.Date, ContactFieldIds.Time);
				case "TD":
					return Read(services, uid, TodoFieldIds.StartDate, TodoFieldIds.StartTime);
				default:
					return Read(services, uid, ContactFieldIds.New, ContactFieldIds.NewTime);
			}
		}

		private static DateTime Read(IServiceLocator services, RecordUid uid, int dateFieldId, int timeFieldId)
		{
			var bo = services.GetInfoAreaService(uid.InfoAreaId).Read(uid.RecordId, dateFieldId, timeFieldId);
			if (bo == null)
			{
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to get the start! The record {0} does not exist.", uid), "uid");
			}
			return bo.GetDateTime(dateFieldId, timeFieldId);
		}
	}
}

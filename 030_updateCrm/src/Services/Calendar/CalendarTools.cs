using System;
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
			var bo = services.GetInfoAreaService(uid.InfoAreaId).Read(uid.RecordId);
			switch (uid.InfoAreaId)
			{
				case "MA":
					return bo.GetDateTime(ContactFieldIds.Date, ContactFieldIds.Time);
				case "TD":
					return bo.GetDateTime(TodoFieldIds.StartDate, TodoFieldIds.StartTime);
				default:
					return bo.GetDateTime(ContactFieldIds.New, ContactFieldIds.NewTime);
			}
		}
	}
}

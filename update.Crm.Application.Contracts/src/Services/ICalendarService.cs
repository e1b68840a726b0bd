/*
 * ICalendarProvider reads and saves calendar items for a source with its own Id. ICalendarService
 * has the same operations plus a providerId argument on single-item reads; CalendarOptions is
 * optional there.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.Services
{
	public interface ICalendarProvider
		{
		string Id { get; }
		IEnumerable<CalendarItem> ReadCalendarItems(CalendarOptions options);
		CalendarItem ReadCalendarItem(string id, string tableCaption, CalendarOptions options = null);
		void SaveCalendarItem(CalendarItem item);
		}

	public interface ICalendarService
		{
		IEnumerable<CalendarItem> ReadCalendarItems(CalendarOptions options);
		CalendarItem ReadCalendarItem(string providerId, string id, string tableCaption, CalendarOptions options = null);
		void SaveItem(CalendarItem item);
		}
}

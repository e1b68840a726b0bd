/*
 * Tabbed index model for the calendar that adds a top header.
 */
namespace update.Mobile.Models.Calendar
{
    public class CalendarIndex : IndexWithTabs
    {
        public Header TopHeader { get; set; }
    }
}

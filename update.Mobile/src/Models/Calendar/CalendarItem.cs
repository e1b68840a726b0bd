/*
 * Record list item that also carries the date it is listed under.
 */
namespace update.Mobile.Models.Calendar
{
    using System;

    public class CalendarItem : RecordListItem
    {
        public DateTime Date { get; set; }
    }
}

/*
 * Describes one calendar day with its info area, field group and filter, and turns it into either
 * item-loading options or agenda options for that date. Both conversions start at row 0 and use -1
 * for MaxRows instead of the CalendarItemsOptions default of 5.
 */
namespace update.Mobile.Models.Calendar
{
    using System;

    public class CalendarDayOptions
    {
        public DateTime Date { get; set; }
        public string InfoAreaId { get; set; }
        public string FieldGroupName { get; set; }
        public string Filter { get; set; }

        public CalendarItemsOptions ToCalendarTileOptions()
        {
            return new CalendarItemsOptions
            {
                SkipRows = 0,
                MaxRows = -1,
                Date = Date,
                InfoAreaId = InfoAreaId,
                FieldGroupName = FieldGroupName,
                FilterName = Filter,
                PreviousItems = false,
                KeepFirstStyle = false
            };
        }

        public CalendarAgendaOptions ToCalendarAgendaOptions()
        {
            return new CalendarAgendaOptions
            {
                SkipRows = 0,
                MaxRows = -1,
                Start = Date,
                InfoAreaId = InfoAreaId,
                FieldGroupName = FieldGroupName,
                Filter = Filter
            };
        }
    }
}

using System.Globalization;
using update.Mobile.Models.Calendar;
using update.Mobile.Models.Tiles;
using update.Mobile.Services.DataContracts;

namespace update.Mobile.Services
{
    /// <summary>
    /// Creates models related to the calendar.
    /// </summary>
    public interface ICalendarService
    {
        /// <summary>
        /// Creates an index with days which contain any calendar events.
        /// </summary>
        /// <param name="options">Calendar options.</param>
        CalendarIndex CreateIndex(CalendarOptions options);

        /// <summary>
        /// Creates calendar items based on the given options.
        /// </summary>
        /// <param name="options">Calendar items options.</param>
        CalendarItemList<CalendarItem> CreateItems(CalendarItemsOptions options);

        /// <summary>
        /// Tells whether more items exist past those CreateItems returned for the same options, so
        /// the client can page.
        /// </summary>
        bool HasMoreItems(CalendarItemsOptions options);

        /// <summary>
        /// Creates a tile which shows monthly calendar.
        /// </summary>
        /// <param name="options">Options by which to construct the tile.</param>
        /// <returns>Calendar tile.</returns>
        CalendarMonthTile CreateMonthTile(CalendarMonthOptions options);

        /// <summary>
        /// Creates a tile which shows a list of activities and planning actions for the defined day.
        /// </summary>
        /// <param name="options">Options by which to construct the tile.</param>
        CalendarDayTile CreateDayTile(CalendarDayOptions options);

        /// <summary>
        /// Creates a tile which shows agenda for the current day.
        /// </summary>
        /// <param name="options">Options by which to construct the tile.</param>
        CalendarAgendaTile CreateAgendaTile(CalendarAgendaOptions options);
        
        /// <summary>
        /// Creates a calendar tile by the specified options.
        /// </summary>
        CalendarTile CreateTile(CalendarItemsOptions options);
    }
}

/*
 * Builds a calendar item tile through the calendar service, with the options fixed to the first
 * page of upcoming items, and titles it with the descriptor's label.
 */
namespace update.Mobile.Services.Factories.Tiles
{
    using System;

    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Mobile.Extensions;
    using update.Mobile.Models;
    using update.Mobile.Models.Calendar;
    using update.Mobile.Models.Tiles;

    [Export(Name = "Mobile/TileFactory/Calendar")]
    public class CalendarTileFactory : ITileFactory
    {
        public ITile CreateTile(IServiceLocator services, TileDescriptor tileDescriptor)
        {
            var calendarService = services.Get<ICalendarService>();
            // The initializer runs after the constructor, so these three values replace anything
            // read from the action: no previous items, no date and no skipped rows.
            var options = new CalendarItemsOptions(tileDescriptor.Action)
                              {
                                  PreviousItems = false,
                                  Date = default(DateTime?),
                                  SkipRows = 0,
                              };

            CalendarTile tile = calendarService.CreateTile(options);
            // The label text replaces any title the calendar service set on the tile.
            tile.Title = tileDescriptor.Label.Text;
            return tile;
        }
    }
}

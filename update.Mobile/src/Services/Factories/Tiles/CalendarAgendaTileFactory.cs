/*
 * Builds an agenda calendar tile: the descriptor's action becomes agenda options, and the calendar
 * service resolved from the locator builds the tile from them.
 */
namespace update.Mobile.Services.Factories.Tiles
{
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Mobile.Extensions;
    using update.Mobile.Models;
    using update.Mobile.Models.Calendar;
    using update.Mobile.Models.Tiles;

    /// <summary>
    /// TilesService finds this factory by prefixing "Mobile/TileFactory/" to the action URL, so a
    /// URL of "CalendarAgenda" lands here.
    /// </summary>
    [Export(Name = "Mobile/TileFactory/CalendarAgenda")]
    public class CalendarAgendaTileFactory : ITileFactory
    {
        public ITile CreateTile(IServiceLocator services, TileDescriptor tileDescriptor)
        {
            var options = new CalendarAgendaOptions(tileDescriptor.Action);
            return services.Get<ICalendarService>().CreateAgendaTile(options);
        }
    }
}

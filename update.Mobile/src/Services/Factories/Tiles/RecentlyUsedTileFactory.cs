/*
 * Builds a recently-used tile: the action becomes options, the recently-used service loads the
 * records, and the tile takes the service's title, falling back to the descriptor's label.
 */
namespace update.Mobile.Services.Factories.Tiles
{
    using update.Configuration.Extensions;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Mobile.Extensions;
    using update.Mobile.Models;
    using update.Mobile.Models.Tiles;

    [Export(Name = "Mobile/TileFactory/RecentlyUsed")]
    public class RecentlyUsedTileFactory : ITileFactory
    {
        public ITile CreateTile(IServiceLocator services, TileDescriptor tileDescriptor)
        {
            var options = new RecentlyUsedRecordsOptions(tileDescriptor.Action);
            RecentlyUsed recentlyUsed = services.Get<IRecentlyUsedService>().Get(options);
            // The title falls back to the label only when the service returns a null title.
            return new RecentlyUsedTile
                       {
                           Title = recentlyUsed.Title ?? tileDescriptor.Label.GetText(),
                           Records = recentlyUsed.Records
                       };
        }
    }
}

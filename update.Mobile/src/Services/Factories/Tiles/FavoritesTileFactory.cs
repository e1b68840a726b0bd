/*
 * Builds a favorites tile: the action becomes favorites options, the favorites service loads the
 * records, and the tile pairs them with the descriptor's label.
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

    [Export(Name = "Mobile/TileFactory/Favorites")]
    public class FavoritesTileFactory : ITileFactory
    {
        public ITile CreateTile(IServiceLocator services, TileDescriptor tileDescriptor)
        {
            var options = new FavoritesOptions(tileDescriptor.Action);
            Favorites favorites = services.Get<IFavoritesService>().Get(options);
            // Only the records come from the service result; the title always comes from the tile
            // label.
            return new FavoritesTile
                       {
                           Title = tileDescriptor.Label.GetText(),
                           Records = favorites.Records
                       };
        }
    }
}

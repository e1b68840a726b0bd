/*
 * Builds a search tile as a scalar count tile: the search service turns the action into a filter
 * query, QueryTileFactory executes it and builds the tile, and this factory adds the click action,
 * image and subtype.
 */
namespace update.Mobile.Services.Factories.Tiles
{
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Mobile.Extensions;
    using update.Mobile.Models;
    using update.Mobile.Models.Search;
    using update.Mobile.Models.Tiles;

    [Export(Name = "Mobile/TileFactory/Search")]
    public class SearchTileFactory : ITileFactory
    {
        public ITile CreateTile(IServiceLocator services, TileDescriptor tileDescriptor)
        {
            var options = new SearchOptions(tileDescriptor.Action);
            var query = services.Get<ISearchService>().CreateFilterQuery(options);
            // No filter query means no tile.
            if (query == null)
            {
                return null;
            }

            CreateQueryTileResult queryTileResult = QueryTileFactory.CreateQueryTile(services, tileDescriptor, query);
            ScalarTile tile = queryTileResult.Tile;
            // The tile opens the search only when it found rows, so a zero count is not clickable.
            if (queryTileResult.NumberOfRows != 0)
            {
                tile.Action = options.ToAction();
            }

            tile.Image = tileDescriptor.Image != null ? tileDescriptor.Image.Filename : null;
            // The "search" subtype marks tiles built here, as distinct from plain query tiles.
            tile.Subtype = "search";
            return tile;
        }
    }
}

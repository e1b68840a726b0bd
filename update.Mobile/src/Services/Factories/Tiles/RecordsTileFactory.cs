/*
 * Builds a records tile: the action becomes search options, and the search service's result
 * records fill the tile.
 */
namespace update.Mobile.Services.Factories.Tiles
{
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Mobile.Extensions;
    using update.Mobile.Models;
    using update.Mobile.Models.Tiles;
    using update.Mobile.Models.Search;

    [Export(Name = "Mobile/TileFactory/Records")]
    public class RecordsTileFactory : ITileFactory
    {
        public ITile CreateTile(IServiceLocator services, TileDescriptor tileDescriptor)
        {
            var options = new SearchOptions(tileDescriptor.Action);
            SearchResult searchResult = services.Get<ISearchService>().CreateResult(options);
            // Only the records are copied; no title, action or image is set here.
            return new RecordsTile
                       {
                           Records = searchResult.Records
                       };
        }
    }
}

/*
 * Expand panel showing a titled set of tiles.
 */
namespace update.Mobile.Models.Expand
{
    using update.Mobile.Models.Tiles;

    public class ExpandTilePanel : IExpandPanel
    {
        public string Title { get; set; }
        public update.Mobile.Models.Tiles.Tiles Tiles { get; set; }
    }
}

/*
 * Overview part of an expand page: its tiles and a list of related result shims given as actions.
 */
namespace update.Mobile.Models.Expand
{
    using System.Collections.Generic;

    using update.Mobile.Models.Tiles;

    public class ExpandOverview
    {
        public update.Mobile.Models.Tiles.Tiles Tiles { get; set; }
        public IList<UrlAction> RelatedResultShims { get; set; }
    }
}

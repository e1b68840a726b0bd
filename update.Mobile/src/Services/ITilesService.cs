using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts;
using update.Lib.Contracts.Annotations;
using update.Mobile.Models.Tiles;

namespace update.Mobile.Services
{
    /// <summary>
    /// Implements methods of getting tiles.
    /// </summary>
    public interface ITilesService
    {
        /// <summary>
        /// Creates list of tiles based on the given menu items.
        /// </summary>
        /// <param name="menuItems">Menu items which are converted into tiles.</param>
        /// <returns>List of tiles wich resides on the home screen of the mobile client.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "services", Justification = "It should contain the same parameter except the second one.")]
        [NotNull]
        IList<ITile> CreateShims(IList<MenuItem> menuItems);

        /// <summary>
        /// Creates a tile based on the specified menu item.
        /// </summary>
        /// <param name="menuItem">Menu item by which the tile is created.</param>
        /// <returns>A new instance of the tile.</returns>
        [CanBeNull]
        ITile CreateTileShim([NotNull] MenuItem menuItem);

        /// <summary>
        /// Creats a tile based on tile's menu item which looks like a server-defined tile.
        /// </summary>
        /// <param name="menuItem">Menu item with tile factory.</param>
        [CanBeNull]
        ITile CreateTile(MenuItem menuItem);

        /// <summary>
        /// Gets a tiles group associated with tiles.
        /// </summary>
        [CanBeNull]
        Models.Tiles.Tiles GetTiles(TilesOptions options);
    }
}

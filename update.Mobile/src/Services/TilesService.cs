/*
 * Builds the tile pages of the mobile UI from menu configuration. GetTiles loads a menu item,
 * builds its quick actions, and turns its children into lightweight shim tiles that carry only a
 * name, an action and a grid size. CreateTile later resolves the real tile through the factory
 * registered under the action URL, then applies size and style arguments. Widths are grid columns
 * in rows of 12, and the last tile is widened to fill the final row.
 */
namespace update.Mobile.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using update.Configuration.Extensions;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Annotations;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Mobile.Configuration;
    using update.Mobile.Extensions;
    using update.Mobile.Lib;
    using update.Mobile.Models;
    using update.Mobile.Models.Tiles;

    [Export(typeof(ITilesService), Scope = "update/Session/CrmBase")]
    internal class TilesService : ITilesService
    {
        private readonly IServiceLocator _services;

        public TilesService([NotNull] IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            _services = services;
        }

        /// <summary>
        /// Returns null for an unknown menu name. Items are shims only; their content comes from
        /// later CreateTile calls.
        /// </summary>
        public Models.Tiles.Tiles GetTiles(TilesOptions options)
        {
            var unitFactory = _services.Get<IUnitFactory>();
            var menuItem = unitFactory.GetMenuItem(options.Name);
            if (menuItem == null)
            {
                return null;
            }

            var tiles = new Models.Tiles.Tiles
            {
                Title = menuItem.Label.GetText(),
                QuickActions = BuildQuickActions(options.Actions),
                Items = CreateShims(menuItem.Children)
            };

            return tiles;
        }

        /// <summary>
        /// Children without a URL action produce no shim and are dropped before the last row is
        /// filled.
        /// </summary>
        public IList<ITile> CreateShims(IList<update.Configuration.Contracts.MenuItem> menuItems)
        {
            var result = new List<ITile>();

            if (menuItems != null)
            {
                result.AddRange(from m in menuItems select CreateTileShim(m) into tile where tile != null select tile);
            }

            // To make the UI look nice with a tile reservations on the blank area of the last line
            // we make the last tile wider that needed if there were available space:
            return SpringLastTile(result);
        }

        /// <summary>
        /// Throws on a null menu item, unlike CreateTile, which returns null.
        /// </summary>
        public ITile CreateTileShim(update.Configuration.Contracts.MenuItem menuItem)
        {
            if (menuItem == null)
            {
                throw new ArgumentNullException("menuItem");
            }

            var urlAction = menuItem.Action.ToUrlAction();
            if (urlAction == null)
            {
                return null;
            }

            // Sizing happens here, so every shim has its grid width before SpringLastTile runs.
            var result = new ShimTile(menuItem.Name, urlAction);
            TrySetDefaultTileSize(result, urlAction);
            return result;
        }

        /// <summary>
        /// Returns null when the menu item, its URL action, its URL or a matching factory is
        /// missing, and a factory may itself return null.
        /// </summary>
        public ITile CreateTile(update.Configuration.Contracts.MenuItem menuItem)
        {
            if (menuItem == null)
            {
                return null;
            }

            var urlAction = menuItem.Action.ToUrlAction();
            if (urlAction == null)
            {
                return null;
            }

            var name = urlAction.Url;
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            // The URL names the factory, so a URL of "Query" resolves the export named
            // "Mobile/TileFactory/Query".
            var factory = _services.TryGet<ITileFactory>("Mobile/TileFactory/" + name);
            if (factory == null)
            {
                return null;
            }

            var result = factory.CreateTile(_services, new TileDescriptor(menuItem));
            TrySetDefaultTileSize(result, urlAction);
            // Style runs after the factory, so a "style" argument replaces any style the factory
            // set.
            TrySetDefaultTileStyle(result, urlAction);
            return result;
        }

        private QuickActions BuildQuickActions(string headerName)
        {
            return _services.Get<IHeaderService>().CreateQuickActions(headerName);
        }

        /// <summary>
        /// Fills rows of 12 columns in order: when adding a tile passes 12, that tile starts a new
        /// row. For widths 6, 4 and 4 the running total goes 6, 10, then 14, so the row restarts at
        /// 4, and the last tile grows by 8 to width 12.
        /// </summary>
        [NotNull]
        private static IList<ITile> SpringLastTile([NotNull] IList<ITile> tiles)
        {
            if (tiles == null)
            {
                throw new ArgumentNullException("tiles");
            }

            var row = 0;
            ITile lastTile = null;
            foreach (var tile in tiles)
            {
                lastTile = tile;
                row += tile.Width;
                if (row > 12)
                {
                    row = tile.Width;
                }
            }

            // A row of exactly 12, or an empty list, leaves every width unchanged.
            if (row > 0 && row < 12 && lastTile != null)
            {
                lastTile.Width += 12 - row;
            }

            return tiles;
        }

        /// <summary>
        /// A "size" argument such as "6x2" sets the width from the first part and the height from
        /// the second. Without an "x" part, the existing height is converted; without the argument,
        /// both current values are converted by GridLayout.
        /// </summary>
        private static void TrySetDefaultTileSize(ITile tile, UrlAction action)
        {
            if (tile == null)
            {
                return;
            }

            var actionSize = action == null ? null : action.Arguments.GetValueOrDefault<string>("size", null);
            if (!string.IsNullOrEmpty(actionSize))
            {
                var values = actionSize.Split('x');
                tile.Width = GridLayout.SizeToCol(values[0]);
                tile.Height = values.Length >= 2 ? GridLayout.SizeToTileHeight(values[1]) : GridLayout.SizeToTileHeight(tile.Height);
            }
            else
            {
                tile.Width = GridLayout.SizeToCol(tile.Width);
                tile.Height = GridLayout.SizeToTileHeight(tile.Height);
            }
        }

        private static void TrySetDefaultTileStyle(ITile tile, UrlAction action)
        {
            if (tile == null)
            {
                return;
            }

            // Only a non-empty "style" argument replaces the tile's style; otherwise the existing
            // style stays.
            var actionStyle = action == null ? null : action.Arguments.GetValueOrDefault<string>("style", null);
            if (!string.IsNullOrEmpty(actionStyle))
            {
                tile.Style = actionStyle;
            }
        }
    }
}

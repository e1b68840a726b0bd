/*
 * Renders tile pages. Index shows the tiles that the tiles service returns. Tile looks up a menu
 * item by name, fills its action's arguments from the request and builds a single tile from it.
 * Ajax requests get bare views, and other requests get the full Index view with the top header
 * enabled.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using update.Configuration.Extensions;
using update.Lib.Extensions;
using update.Mobile.Configuration;
using update.Mobile.Extensions;
using update.Mobile.Models.Tiles;
using update.Mobile.Services;
using update.Mobile.Web.Controllers;
using update.Mobile.Web.Extensions;

namespace update.Mobile.Web.Controllers
{
	public class TilesController : MobileController
	{
		public ActionResult Index(TilesOptions options)
		{
			var model = this.Services.Get<ITilesService>().GetTiles(options);
			if (Request.IsAjaxRequest())
				return PartialView("Tiles", model);

			EnableTopHeader(true);
			// A null model becomes an empty tile list, so the Index view always gets a Tiles
			// instance.
			var tiles = model ?? new Tiles { Items = new ITile[0] };
			return View("Index", tiles);
		}

		public ActionResult Tile(string tileName)
		{
			ITile model = null;

			var action = this.Services.Get<IUnitFactory>().GetMenuItem(tileName);
			if (action != null && action.Action != null)
			{
				// Arguments come from the query string for GET, and from the posted form for any
				// other method.
				var parms = string.Compare(Request.HttpMethod, "GET", StringComparison.OrdinalIgnoreCase) == 0 ? Request.QueryString : Request.Form;
				foreach (var key in parms.AllKeys)
				{
					// Skip tile name
					if (string.Compare(key, "tileName", StringComparison.OrdinalIgnoreCase) == 0)
						continue;

					action.Action.SetArgumentValue(key, parms[key]);
				}

				// Arguments the request didn't supply are set to null, so none keeps an earlier
				// value.
				foreach (var argument in action.Action.Arguments)
				{
					if (!parms.AllKeys.Contains(argument.Name))
						action.Action.SetArgumentValue(argument.Name, null);
				}

				model = this.Services.Get<ITilesService>().CreateTile(action);
			}

			// For Ajax, a missing tile yields a null result rather than an empty view.
			if (Request.IsAjaxRequest())
				return (model != null ? View("Tile", model) : null);

			var tiles = new Tiles { Items = (model != null ? new[] { model } : new ITile[0]) };

			EnableTopHeader(true);
			return View("Index", tiles);
		}
	}
}

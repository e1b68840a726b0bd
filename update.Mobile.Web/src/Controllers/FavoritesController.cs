/*
 * Lists favorites. Index renders the full page with the top header enabled, while More returns
 * only the record list body for partial requests and sends full-view requests back to the
 * favorites action.
 */
using System.Web.Mvc;
using update.Lib.Extensions;
using update.Mobile.Models;
using update.Mobile.Services;
using update.Mobile.Web.Extensions;

namespace update.Mobile.Web.Controllers
{
	public class FavoritesController : MobileController
	{
		public ActionResult Index(FavoritesOptions options)
		{
			var model = Services.Get<IFavoritesService>().Get(options);
			EnableTopHeader(true);
			return View("Index", model);
		}

		public ActionResult More(FavoritesOptions options)
		{
			if (Request.IsFullView())
			{
				// User is not supposed to be in this action directly
				return Redirect(options.ToAction("favorites"));
			}

			var model = Services.Get<IFavoritesService>().Get(options);
			return PartialView("RecordListBody", model.Records);
		}
	}
}

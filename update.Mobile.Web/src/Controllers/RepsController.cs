/*
 * Searches reps: a GET renders the selector page with its header, any other method renders the
 * result list, and More returns further list rows as a partial.
 */
using System.Web.Mvc;

using update.Mobile.Services;
using update.Mobile.Models.Reps;
using update.Lib.Extensions;

namespace update.Mobile.Web.Controllers
{
	public class RepsController : MobileController
	{
		public ActionResult Search(RepsOptions options)
		{
			if (Request.HttpMethod == "GET")
			{
				var model = Services.Get<IRepsService>().CreateSelector(options);
				TopHeader = model.TopHeader;
				return View("Selector", model);
			}
			else
			{
				var model = Services.Get<IRepsService>().CreateSearch(options);
				return View("RepList", model.List);
			}
		}

		public ActionResult More(RepsOptions options)
		{
			var model = Services.Get<IRepsService>().CreateList(options);
			return PartialView("RepListBody", model);
		}
	}
}

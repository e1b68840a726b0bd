/*
 * Lists recently used records with the home header. MoreRecords returns further list rows as a
 * partial, but a full-page request is redirected to the recentlyused action with the same options.
 */
using System.Web.Mvc;

using update.Mobile.Services;
using update.Lib.Extensions;
using update.Lib.Contracts.Annotations;
using update.Mobile.Models;
using update.Mobile.Web.Extensions;

namespace update.Mobile.Web.Controllers
{
	public class RecentlyUsedController : MobileController
	{
		public ActionResult Index(RecentlyUsedRecordsOptions options)
		{
			var model = Services.Get<IRecentlyUsedService>().Get(options);
			EnableTopHeader();
			return View("Index", model);
		}

		public ActionResult MoreRecords(RecentlyUsedRecordsOptions options)
		{
			if (Request.IsFullView()) { return Redirect(options.ToAction("recentlyused")); }

			var model = Services.Get<IRecentlyUsedService>().Get(options);
			return PartialView("RecordListBody", model.Records);
		}
	}
}

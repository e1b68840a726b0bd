/*
 * Builds a catalog value selector through the catalogs service, copies its top header to the
 * controller and renders the shared value selector view.
 */
using System.Web.Mvc;
using update.Lib.Extensions;
using update.Mobile.Models.Catalogs;
using update.Mobile.Services;

namespace update.Mobile.Web.Controllers
{
	public class CatalogsController : MobileController
	{
		public ActionResult Selector(CatalogSelectorOptions options)
		{
			var model = Services.Get<ICatalogsService>().CreateSelector(options);
			TopHeader = model.TopHeader;
			return View("ValueSelector", model);
		}
	}
}

/*
 * Backs the record selector through the search service. Index renders the search form with its
 * header, Result renders a result page, More renders only further record rows, and Select returns
 * the selection data as camel-cased JSON.
 */
using System.Web.Mvc;

using update.Mobile.Services;
using update.Mobile.Models.Search;
using update.Lib.Extensions;
using update.Lib.Contracts.Annotations;
using update.Web.Mvc.Lib;

namespace update.Mobile.Web.Controllers
{
	public class RecordSelectorController : MobileController
	{
		public ActionResult Index(RecordSelectorOptions options)
		{
			var model = SearchService.CreateSelector(options);
			TopHeader = model.TopHeader;
			return View("Index", model);
		}

		public ActionResult Result(RecordSelectorOptions options)
		{
			var model = SearchService.CreateSelectorResult(options);
			return View("Result", model);
		}

		public ActionResult More(RecordSelectorOptions options)
		{
			var result = SearchService.CreateSelectorResult(options);
			return PartialView("RecordListBody", result.Records);
		}

		public ActionResult Select([NotNull] RecordSelectorSelectOptions options)
		{
			// AllowGet is required because this action answers GET requests, which MVC otherwise
			// refuses for JSON results.
			return new CamelCasedJsonResult { Data = SearchService.CreateSelection(options), JsonRequestBehavior = JsonRequestBehavior.AllowGet };
		}

		private ISearchService SearchService
		{
			get { return Services.Get<ISearchService>(); }
		}
	}
}

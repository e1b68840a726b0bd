/*
 * Serves the mobile search pages. Each action gets ISearchService from Services and renders a view
 * of what the service builds from the bound SearchOptions.
 */
using System;
using System.Web;
using System.Web.Mvc;
using update.Lib.Extensions;
using update.Mobile.Extensions;
using update.Mobile.Models;
using update.Mobile.Models.Search;
using update.Mobile.Services;
using update.Mobile.Web.Extensions;

namespace update.Mobile.Web.Controllers
{
	public class SearchController : MobileController
	{
		public ActionResult Index(SearchOptions options)
		{
			// An Execute value of zero shows the empty search form; any other value runs the
			// search and shows the Index view.
			if (options.Execute == 0)
			{
				var form = this.Services.Get<ISearchService>().CreateSearchForm(options);
				TopHeader = form.TopHeader;
				return View("Form", form);
			}

			var search = this.Services.Get<ISearchService>().CreateSearch(options);
			TopHeader = search.TopHeader;
			return View("Index", search);
		}

		public ActionResult Result(SearchOptions options)
		{
			// On a full-view request, Result and More redirect to the URL built from the options
			// instead of rendering the mobile result.
			if (Request.IsFullView())
			{
				var url = options.ToAction(null);
				return Redirect(url);
			}

			var model = this.Services.Get<ISearchService>().CreateResult(options);
			return View("Result", model);
		}

		public ActionResult More(SearchOptions options)
		{
			if (Request.IsFullView())
			{
				var url = options.ToAction(null);
				return Redirect(url);
			}

			var model = this.Services.Get<ISearchService>().CreateResult(options);
			// Builds the same result model as Result but renders only its records, through the
			// list-body partial.
			return PartialView("RecordListBody", model.Records);
		}

		public ActionResult Actions(SearchOptions options)
		{
			var model = this.Services.Get<ISearchService>().CreateSearchActions(options);
			return View("Actions", model);
		}
	}
}

/*
 * Serves record views for the mobile client. The read-only, overview and edit screens are built by
 * the expand service and rendered through two shared views. Every view action goes through Model,
 * which sets the page header and records the shown record as recently used. Saving and deleting
 * choose where the client goes next from the options' after-action values and answer with a client
 * action or an AJAX redirect.
 */
using System.Linq;
using System.Web.Mvc;

using update.Configuration.Extensions;
using update.Crm.Extensions;
using update.Mobile.Configuration;
using update.Mobile.Extensions;
using update.Mobile.Services;
using update.Lib.Extensions;
using update.Lib.Contracts.Annotations;
using update.Mobile.Models;
using update.Mobile.Models.Expand;
using update.Mobile.Web.Extensions;

namespace update.Mobile.Web.Controllers
{
	public class ExpandController : MobileController
	{
		/// <summary>
		/// Marker value for ActionAfterSave and ActionAfterDelete meaning the client should simply
		/// go back instead of being sent to a resolved action; the comparison is case-sensitive.
		/// </summary>
		private const string BackActionValue = "Return";

		[HttpGet]
		public ActionResult Index(ExpandOptions options) { return View("Index", Model(options, ExpandService.Create)); }

		[HttpGet]
		public ActionResult Details(ExpandOptions options) { return View("Index", Model(options, ExpandService.CreateDetails)); }

		[HttpGet]
		public ActionResult Overview(ExpandOptions options) { return View("Index", Model(options, ExpandService.CreateOverview)); }

		[HttpGet]
		public ActionResult Edit(ExpandOptions options) { return View("Edit", Model(options, ExpandService.CreateEdit)); }

		[HttpGet]
		public ActionResult New(ExpandOptions options) { return View("Edit", Model(options, ExpandService.CreateNew)); }

		/// <summary>
		/// Unless Force is set, a Delete.Ask web config value of true makes the call return a popup
		/// action for deleteQuestion with the same parameters instead of deleting. The record is
		/// deleted only when its Uid is valid. An ActionAfterDelete that is not null, not Return
		/// and resolvable by the unit factory redirects there; every other case sends the client
		/// back.
		/// </summary>
		[HttpGet]
		public ActionResult Delete([NotNull] DeleteOptions options)
		{
			if (!options.Force && Services.Get<update.Configuration.Contracts.IConfigurationSession>().Configuration.GetWebConfigValue("Delete.Ask", false))
			{
				return CamelCasedJson(new { action = "action://popup", data = new { url = "~/expand/deleteQuestion", queryStringParameters = options.ToParameters() } });
			}

			if (options.Uid.IsValid) { new update.Crm.BusinessObjects.BusinessObject(options.Uid).Delete(); }

			if (options.ActionAfterDelete != null && !string.Equals(options.ActionAfterDelete, BackActionValue))
			{
				var action = Services.Get<IUnitFactory>().GetArgumentAction(options.ActionAfterDelete);
				if (action != null) { return AjaxRedirect(Url.Mobile(action)); }
			}

			return CamelCasedJson(new { action = "action://back" });
		}

		/// <summary>
		/// Force is set before the question model is built from these options, so a Delete call
		/// made with them skips the Delete.Ask prompt.
		/// </summary>
		[HttpGet]
		public ActionResult DeleteQuestion([NotNull] DeleteOptions options)
		{
			options.Force = true;
			var model = ExpandService.GetDeleteQuestion(options);
			TopHeader = model.TopHeader;
			return View("Question", model);
		}

		/// <summary>
		/// Keys are cut after the seven characters of fields[ and before the closing bracket, so
		/// fields[Company] (length 15) becomes Substring(7, 7), which is Company; this parsing only
		/// runs when the binder left Fields null.
		/// </summary>
		[HttpPost]
		public ActionResult Edit(ExpandSave options)
		{
			// The form posts fields[alias/fieldId]=value; MVC 3's binder reads a dictionary only from [i].Key/[i].Value.
			options.Fields = options.Fields ?? Request.Form.AllKeys.Where(k => k != null && k.StartsWith("fields[", System.StringComparison.OrdinalIgnoreCase) && k.EndsWith("]"))
				.ToDictionary(k => k.Substring(7, k.Length - 8), k => Request.Form[k]);
			// The save command returns the stored business object, and its Uid is copied back so
			// CreateResult can point the client at that record.
			var result = ExpandService.CreateSaveCommand(options).Execute();
			options.Uid = result.BusinessObject.Uid;
			return CreateResult(options);
		}

		private IExpandService ExpandService
		{
			get { return Services.Get<IExpandService>(); }
		}

		/// <summary>
		/// Shared by all GET view actions. Null options throw, the factory's header becomes
		/// TopHeader, and a model that has a Uid is logged with the recently-used service before it
		/// is returned.
		/// </summary>
		private Expand Model(ExpandOptions options, System.Func<ExpandOptions, Expand> factory)
		{
			if (options == null) { throw new System.ArgumentNullException("options"); }
			var model = factory(options);
			TopHeader = model.TopHeader;
			if (model.Uid.HasValue) { Services.Get<IRecentlyUsedService>().UseRecord(model.Uid.Value); }
			return model;
		}

		/// <summary>
		/// Return sends the client back. Otherwise the service's after-save action is used, and
		/// when it gives none the client is redirected to the details view of options.Uid.
		/// </summary>
		private ActionResult CreateResult(ExpandOptions options)
		{
			if (string.Equals(options.ActionAfterSave, BackActionValue)) { return CamelCasedJson(new { action = "action://back" }); }

			var action = ExpandService.GetActionAfterSave(options);
			var url = (action != null) ? Url.Mobile(action) : Url.MobileExpand(new ExpandOptions { Uid = options.Uid }, "details");
			return AjaxRedirect(url);
		}
	}
}

using System.Web.Mvc;
using update.Configuration;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Mobile.Models;
using update.Mobile.Web.Extensions;
using update.Web.Base.Contracts.Services;
using update.Web.Mvc.Lib;

namespace update.Mobile.Web.Controllers
{
	/// <summary>
	/// פקד ניהולי.
	/// </summary>
	public class AdminController : MobileController
	{
		/// <summary>
		/// Shows the admin front page.
		/// </summary>
		/// <returns>The administration view.</returns>
		/// <response code="200">Shows the admin front page.</response>
		public ActionResult Index()
		{
			return View("Index");
		}

		/// <summary>
		/// Invalidates the cache (reloads the data from cache). Then shows a success message.
		/// </summary>
		/// <returns>A view for a full request, or json for an ajax request.</returns>
		/// <response code="200">Invalidates the cache.</response>
		[CrmAuthorize(Roles = "Administration")]
		public ActionResult InvalidateCache()
		{
			// The CRM application, the configuration and the scripts are all refreshed before the
			// message is built, so the message reflects the reloaded configuration.
			Services.Get<ICrmApplication>().Refresh();
			Services.Get<IConfigurationSession>().Refresh(RefreshOptions.InvalidateAll);
			Services.Get<IScriptManager>().InvalidateCache();
			var message = new Message
			{
				Severity = Severity.Success,
				Text = Texts.Current.TXT_Administration_0
			};

			// A full-page request gets the Message view; ajax callers get a camel-cased JSON
			// "alert" client action with the same message.
			if (Request.IsFullView())
			{
				return View("Message", message);
			}

			return CamelCasedJson(new ClientAction<Message>
			{
				Name = "alert",
				Data = message
			});
		}
	}
}

/*
 * Shows a call screen and creates a call record for the record named by the options' uid. Both
 * actions throw unless the uid is present and valid, so a bad request fails instead of rendering
 * anything.
 */
using System;
using System.Web.Mvc;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Mobile.Models.Call;
using update.Mobile.Services;

namespace update.Mobile.Web.Controllers
{
	public class CallController : MobileController
	{
		public ActionResult Index([NotNull] CallOptions options)
		{
			if (!options.Uid.HasValue || !options.Uid.Value.IsValid)
			{
				throw new InvalidOperationException("This action requires a valid uid!");
			}

			var model = Services.Get<ICallService>().CreateCallModel(options);
			return View("Index", model);
		}

		[HttpPost]
		public ActionResult CreateCallRecord([NotNull] CallOptions options)
		{
			if (!options.Uid.HasValue || !options.Uid.Value.IsValid)
			{
				throw new InvalidOperationException("This action requires a valid uid!");
			}

			var service = Services.Get<ICallService>();
			service.CreateCallRecord(options);
			// MVC treats a null result as an empty response, so the post answers with no body once
			// the record is created.
			return null;
		}
	}
}

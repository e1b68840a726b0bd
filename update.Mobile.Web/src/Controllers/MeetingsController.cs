/*
 * Renders meeting participant screens. Full-page requests get the home header first, and a null
 * model from the meetings service yields a null result, which MVC turns into an empty response.
 */
using System.Web.Mvc;

using update.Mobile.Services;
using update.Lib.Extensions;
using update.Lib.Contracts.Annotations;
using update.Mobile.Models.Meetings;
using update.Mobile.Web.Extensions;

namespace update.Mobile.Web.Controllers
{
	public class MeetingsController : MobileController
	{
		public ActionResult Participant(CreateParticipantOptions options)
		{
			if (Request.IsFullView()) { EnableTopHeader(); }

			var participant = Services.Get<IMeetingsService>().CreateParticipantView(options);
			return participant != null ? View("EditorTemplates/MeetingParticipant", participant) : null;
		}

		public ActionResult EditParticipant(EditParticipantOptions options)
		{
			if (Request.IsFullView()) { EnableTopHeader(); }

			var model = Services.Get<IMeetingsService>().CreateParticipantEditor(options);
			if (model == null) { return null; }

			// The editor's own header replaces the home header that was set for full views.
			TopHeader = model.TopHeader;

			return View("EditParticipant", model);
		}
	}
}

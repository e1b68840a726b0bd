/*
 * Serves the calendar pages. Each action passes its bound options to the calendar service and
 * renders the returned model: the index as a full view, and the month, item and agenda fragments
 * as partial views.
 */
using System.Web.Mvc;
using update.Lib.Extensions;
using update.Mobile.Models.Calendar;
using update.Mobile.Services;

namespace update.Mobile.Web.Controllers
{
	public class CalendarController : MobileController
	{
		public ActionResult Index(CalendarOptions options)
		{
			var model = Services.Get<ICalendarService>().CreateIndex(options);
			// Only the full index page sets the top header from the model; the partial actions
			// leave it untouched.
			TopHeader = model.TopHeader;
			return View("Index", model);
		}

		public ActionResult MonthView(CalendarMonthOptions options)
		{
			var model = Services.Get<ICalendarService>().CreateMonthTile(options);
			return PartialView("DisplayTemplates/CalendarMonthTile", model);
		}

		public ActionResult MoreItems(CalendarItemsOptions options)
		{
			var model = Services.Get<ICalendarService>().CreateTile(options);
			return PartialView("CalendarTileBody", model);
		}

		public ActionResult MoreAgendaItems(CalendarAgendaOptions options)
		{
			var model = Services.Get<ICalendarService>().CreateAgendaTile(options);
			return PartialView("RecordListBody", model.Items);
		}
	}
}

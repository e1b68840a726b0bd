/*
 * Turns a meeting participant's acceptance catalog value into an inline border color, or returns
 * null when there is no value or its style is not a color.
 */
using update.Mobile.Lib;
using update.Mobile.Models.Catalogs;
using update.Mobile.Models.Meetings;

namespace update.Mobile.Web.Extensions
{
	public static class ModelExtensions
	{
		public static string GetCssStyle(this MeetingParticipantView model)
		{
			var value = model.AcceptanceCatalogValue;
			var style = value != null && Styles.IsColor(value.Style) ? value.Style : null;
			if (style == null)
			{
				return null;
			}

			return "border-color:" + style + ";";
		}
	}
}

/*
 * Identifies a calendar view by name, tab index and date string, and builds the UrlAction that
 * opens it, using the calendar route by default.
 */
namespace update.Mobile.Models.Calendar
{
    using System.Collections.Generic;

    using update.Mobile.Extensions;

    public class CalendarOptions
    {
        public string Name { get; set; }
        public int Tab { get; set; }
        public string Date { get; set; }

        public UrlAction ToAction(string href = null)
        {
            var action = new UrlAction(href ?? "calendar");
            AddActionArguments(action.Arguments);
            return action;
        }

        private void AddActionArguments(IList<UrlActionArgument> arguments)
        {
            arguments.AddIfNotNullOrEmpty("name", Name);
            arguments.AddIfNotNullOrEmpty("date", Date);
            // tab is always written, so an unset Tab goes out as 0, while an empty name or date is
            // left out.
            arguments.Add("tab", Tab);
        }
    }
}

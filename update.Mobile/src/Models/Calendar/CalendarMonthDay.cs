/*
 * Display state of one day cell: its text, flags for today, selected, other month and having
 * items, and the action it triggers.
 */
namespace update.Mobile.Models.Calendar
{
    public class CalendarMonthDay
    {
        public string Text { get; set; }
        public bool IsToday { get; set; }
        public bool IsSelected { get; set; }
        public bool IsOtherMonth { get; set; }
        public bool HasItems { get; set; }
        public ActionItem Action { get; set; }
    }
}

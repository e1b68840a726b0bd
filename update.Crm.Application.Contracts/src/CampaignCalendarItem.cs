/*
 * Extends the calendar entry with an integer completion percentage for campaign items.
 */
namespace update.Crm.Contracts
{
	public class CampaignCalendarItem : CalendarItem
	{
		public int PercentComplete { get; set; }
	}
}

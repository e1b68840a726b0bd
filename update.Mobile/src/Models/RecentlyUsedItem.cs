/*
 * Recently used entry with no members beyond those of RecordListItem.
 */
namespace update.Mobile.Models
{
	public class RecentlyUsedItem : RecordListItem
	{
	}
}

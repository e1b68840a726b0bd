/*
 * Calendar day tile: a title, all-day and timed items as record lists, and a message for when
 * there are none.
 */
namespace update.Mobile.Models.Tiles
{
	public class CalendarDayTile : TileBase
	{
		public string Title { get; set; }
		public RecordList AllDayItems { get; set; }
		public RecordList DayItems { get; set; }
		public string EmptyMessage { get; set; }
	}
}

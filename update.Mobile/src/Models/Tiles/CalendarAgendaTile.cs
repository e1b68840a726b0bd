/*
 * Calendar agenda tile that shows its items as a record list.
 */
namespace update.Mobile.Models.Tiles
{
	public class CalendarAgendaTile : TileBase
	{
		public RecordList Items { get; set; }
	}
}

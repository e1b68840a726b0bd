/*
 * Calendar month tile: a title, actions to the previous and next period, column titles, a grid of
 * rows of month days, and a nested day tile.
 */
using System.Collections.Generic;
using update.Mobile.Models.Calendar;

namespace update.Mobile.Models.Tiles
{
	public class CalendarMonthTile : TileBase
	{
		public string Title { get; set; }
		public UrlAction PreviousAction { get; set; }
		public UrlAction NextAction { get; set; }
		public IList<string> GridTitles { get; set; }
		public IList<IList<CalendarMonthDay>> Grid { get; set; }
		public CalendarDayTile Day { get; set; }
	}
}

/*
 * Calendar tile: a title; actions for the header, item selection, the calendar and left and right
 * moves; calendar items; a previous-items flag; and an optional date.
 */
using System;
using System.Collections.Generic;
using update.Mobile.Models.Calendar;

namespace update.Mobile.Models.Tiles
{
	public class CalendarTile : TileBase
	{
		public string Title { get; set; }
		public UrlAction HeaderAction { get; set; }
		public UrlAction SelectItemAction { get; set; }
		public IList<CalendarItem> Items { get; set; }
		public UrlAction CalendarAction { get; set; }
		public UrlAction LeftAction { get; set; }
		public UrlAction RightAction { get; set; } 
		public bool PreviousItems { get; set; }
		public DateTime? Date { get; set; }
	}
}

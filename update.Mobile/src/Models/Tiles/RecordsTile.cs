/*
 * Tile that shows a title above a list of records.
 */
using update.Crm.Contracts;

namespace update.Mobile.Models.Tiles
{
	public class RecordsTile : TileBase
	{
		public string Title { get; set; }
		public RecordList Records { get; set; }
    }
}

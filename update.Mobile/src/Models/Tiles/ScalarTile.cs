/*
 * Tile showing one value with footer lines, an image, a subtype, an action and a footer span name,
 * next to two footer span name constants.
 */
using System.Collections.Generic;

namespace update.Mobile.Models.Tiles
{
	public class ScalarTile : TileBase
	{
		public string Value { get; set; }
		public IList<string> Footer { get; set; }
		public string Image { get; set; }
		public string Subtype { get; set; }
		public UrlAction Action { get; set; }
		public string FooterSpanName { get; set; }
		public const string FooterSpanFull = "footerfull";
		public const string FooterSpan = "footer";
	}
}

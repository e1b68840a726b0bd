/*
 * Tile that carries a piece of HTML as a string.
 */
namespace update.Mobile.Models.Tiles
{
	public class HtmlTile : TileBase
	{
		public string Html { get; set; }
	}
}

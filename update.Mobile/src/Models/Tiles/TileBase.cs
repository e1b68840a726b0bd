/*
 * Base of the tile types here, holding width, height and a style name and implementing ITile.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace update.Mobile.Models.Tiles
{
	public class TileBase : ITile
	{
		public int Width { get; set; }
		public int Height { get; set; }
		public string Style { get; set; }
	}
}

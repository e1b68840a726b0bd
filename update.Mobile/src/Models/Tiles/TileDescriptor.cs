/*
 * Menu item that also holds its action as a UrlAction. When it is built from a menu item, that
 * action is converted by ToUrlAction.
 */
using update.Configuration.Contracts;
using update.Mobile.Configuration;

namespace update.Mobile.Models.Tiles
{
	public class TileDescriptor : MenuItem
	{
		public TileDescriptor()
		{
		}

		public TileDescriptor( MenuItem menuItem )
			: base( menuItem )
		{
			Action = menuItem.Action.ToUrlAction();
		}

		public UrlAction Action { get; set; }
	}
}

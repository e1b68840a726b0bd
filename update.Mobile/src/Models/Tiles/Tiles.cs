/*
 * Tile page model: a title, quick actions and the list of tiles.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace update.Mobile.Models.Tiles
{
	[SuppressMessage( "Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces" )]
	public class Tiles
	{
		public string Title { get; set; }
		public QuickActions QuickActions { get; set; }
		public IList<ITile> Items { get; set; }
	}
}

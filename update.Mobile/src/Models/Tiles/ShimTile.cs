/*
 * Tile that pairs a name with a UrlAction. The constructor throws ArgumentNullException when
 * either is null, and both stay fixed afterwards because their setters are private.
 */
using System;
using update.Configuration.Contracts;
using update.Lib.Contracts.Annotations;
using update.Mobile.Configuration;

namespace update.Mobile.Models.Tiles
{
	public class ShimTile : TileBase
	{
		public ShimTile( [NotNull] string name, [NotNull] UrlAction action )
		{
			if ( name == null )
			{
				throw new ArgumentNullException( "name" );
			}
			if ( action == null )
			{
				throw new ArgumentNullException( "action" );
			}
			Name = name;
			Action = action;
		}

		public string Name { get; private set; }
		public UrlAction Action { get; private set; } 
	}
}

/*
 * Favorites tile with no members beyond those of RecordsTile.
 */
namespace update.Mobile.Models.Tiles
{
	public class FavoritesTile : RecordsTile
	{
	}
}

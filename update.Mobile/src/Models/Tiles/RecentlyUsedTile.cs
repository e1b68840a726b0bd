/*
 * Recently used tile with no members beyond those of RecordsTile.
 */
namespace update.Mobile.Models.Tiles
{
	public class RecentlyUsedTile : RecordsTile
	{
	}
}

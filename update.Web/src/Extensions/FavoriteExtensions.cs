/*
 * Writes a favorite as a favorite element with its record uid, its favorite record id converted to
 * a string, and its last write time.
 */
using update.Crm.Contracts.Services;
using update.Web.Base.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Extensions
{
	internal static class FavoriteExtensions
	{
		public static void Feed(this IFavorite favorite, IChannelWriter writer)
		{
			writer.WriteElementStart("favorite");
			
			favorite.RecordUid.Feed(writer);
			writer.Write("favoriteRecordId", favorite.FavoriteRecordId.ToString());
			writer.Write("lastWriteTime", favorite.LastWriteTime);
			
			writer.WriteElementEnd();
		}
	}
}

using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Channels
{
	/// <summary>
	/// Channel used to manipulate a SearchAndList entities
	/// </summary>
	[Channel]
	[DemandAccess(typeof(SearchAndList))]
	public class SearchAndListChannel : Channel
	{
		/// <summary>
		/// Creates a new search and list for the current configuration
		/// </summary>
		/// <param name="entity">Search and list</param>
		/// <param name="copyFromId">Identifier of the source search and list that will be copied</param>
		/// <returns>Newly created search and list</returns>
		[ChannelMethod]
		[DemandAccess(typeof(SearchAndList), EntityAccessType.Create)]
		internal SearchAndList Create(SearchAndList entity, int copyFromId)
		{
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<SearchAndListDao>(conn);
				// A copy keeps the caller's name; an empty name is passed through unchanged.
				return copyFromId > -1 ? dao.Copy(entity, copyFromId, entity.Name) : dao.Create(entity);
			}
		}

		/// <summary>
		/// Deletes search and list
		/// </summary>
		/// <param name="id">Identifier of the search and lists.</param>
		[ChannelMethod]
		[DemandAccess(typeof(SearchAndList), EntityAccessType.Delete)]
		internal SearchAndList Delete(int id)
		{
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<SearchAndListDao>(conn);
				// Read first so the name survives deletion for the parent lookup.
				var searchList = dao.ReadById(id);
				dao.Delete(id);
				// An unknown id leaves searchList null and this line throws.
				return dao.ReadNextParent(Session.ConfigurationHierarchy, searchList.Name);
			}
		}
	}
}

using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Channels
{
	/// <summary>
	/// Channel used to manipulate a Expand entities
	/// </summary>
	[Channel]
	[DemandAccess(typeof(Expand))]
	public class ExpandChannel : Channel
	{
		/// <summary>
		/// Creates a new expand for the current configuration
		/// </summary>
		/// <param name="entity">expand</param>
		/// <param name="copyFromId">Identifier of the source expand that will be copied</param>
		/// <returns>Newly created expand</returns>
		[ChannelMethod]
		[DemandAccess(typeof(Expand), EntityAccessType.Create)]
		internal Expand Create(Expand entity, int copyFromId)
		{
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<ExpandDao>(conn);
				// Copying ignores entity.TableId and uses the session hierarchy; an empty name is
				// passed through as is.
				return copyFromId > -1 ? dao.Copy(Session.ConfigurationHierarchy, copyFromId, entity.Name) : dao.Create(entity, entity.Name, entity.TableId);
			}
		}

		/// <summary>
		/// Deletes Expand
		/// </summary>
		/// <param name="id">Identifier of the expand.</param>
		[ChannelMethod]
		[DemandAccess(typeof(Expand), EntityAccessType.Delete)]
		internal Expand Delete(int id)
		{
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<ExpandDao>(conn);
				// Read before deletion so the name is still available to find the parent.
				var expand = dao.ReadById(id);
				dao.Delete(id);
				return dao.ReadNextParent(Session.ConfigurationHierarchy, expand.Name);
			}
		}

		/// <summary>
		/// Updates Expand entity.
		/// </summary>
		/// <param name="entity">Expand</param>
		/// <param name="history">History information</param>
		/// <returns>Updated expand</returns>
		[DemandAccess(typeof(Expand), EntityAccessType.Update)]
		[ChannelMethod]
		internal Expand Update(Expand entity, Contracts.Services.UnitHistoryInfo history)
		{
			// If another request already updated this expand, that version wins and is returned.
			var alreadySaved = GetAlreadyUpdatedEntity<Expand>(entity, "Expand");
			if (alreadySaved != null)
				return alreadySaved;

			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<ExpandDao>(conn);
				dao.Update(entity, history);
			}
			// The caller's entity is returned with only its modify time refreshed.
			entity.LastModifyTime = GetLastModifyTime(entity.Id, "Expand");
			return entity;
		}
	}
}

using System.Collections.Generic;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Channels
{
	/// <summary>
	/// Channel used to manipulate a header group entities
	/// </summary>
	[Channel]
	[DemandAccess(typeof(HeaderGroup))]
	public class HeaderGroupChannel : Channel
	{
		/// <summary>
		/// Creates a new header group for the current configuration
		/// </summary>
		/// <param name="entity">header group</param>
		/// <param name="copyFromId">Identifier of the source header group that will be copied</param>
		/// <returns>Newly created header group</returns>
		[ChannelMethod]
		[DemandAccess(typeof(HeaderGroup), EntityAccessType.Create)]
		internal HeaderGroup Create(HeaderGroup entity, int copyFromId)
		{
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<HeaderGroupDao>(conn);
				// With no name the source header group supplies it, so copyFromId must be valid.
				if (string.IsNullOrEmpty(entity.Name))
				{
					var sourceEntity = dao.ReadById(copyFromId);
					entity.Name = sourceEntity.Name;
				}
				var hierarhcy = Session.ConfigurationHierarchy;
				// Both copy and create use the session hierarchy.
				return copyFromId > -1 ? dao.Copy(hierarhcy, copyFromId, entity.Name) : dao.Create(hierarhcy, entity.Name, entity.TableId);
			}
		}

		/// <summary>
		/// Deletes header group
		/// </summary>
		/// <param name="id">Identifier of the header group.</param>
		[ChannelMethod]
		[DemandAccess(typeof(HeaderGroup), EntityAccessType.Delete)]
		internal HeaderGroup Delete(int id)
		{
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<HeaderGroupDao>(conn);
				// Read before deletion so its name can be used to find the replacement.
				var fieldGroup = dao.ReadById(id);
				dao.Delete(id);
				// Returns the group with the same name still visible in the hierarchy, or null if
				// none.
				return dao.ReadByName(Session.ConfigurationHierarchy, fieldGroup.Name);
			}
		}

		/// <summary>
		/// Updates header group
		/// </summary>
		/// <param name="id">Identifier of the header group.</param>
		/// <param name="description">New description</param>
		[ChannelMethod]
		[DemandAccess(typeof(HeaderGroup), EntityAccessType.Update)]
		internal void UpdateDescription(int id, string description)
		{
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<HeaderGroupDao>(conn);
				// Only the description changes and no history is recorded.
				dao.UpdateDescription(id, description);
			}
		}

		/// <summary>
		/// Resolved through the session hierarchy, so an inherited group can be returned.
		/// </summary>
		[ChannelMethod]
		internal HeaderGroup ReadByName(string name)
		{
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<HeaderGroupDao>(conn);
				return dao.ReadByName(Session.ConfigurationHierarchy, name);
			}
		}

		/// <summary>
		/// Lists groups of this name that extend the one in configurationId.
		/// </summary>
		[ChannelMethod]
		internal IList<HeaderGroup> ReadExtendedGroups(string name, int configurationId)
		{
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<HeaderGroupDao>(conn);
				return dao.FindExtendedGroups(Session.ConfigurationHierarchy, name, configurationId);
			}
		}
	}
}

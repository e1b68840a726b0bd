using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Lib;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Channels
{
	/// <summary>
	/// HeaderChannel.
	/// </summary>
	[Channel]
	[DemandAccess(typeof(Header))]
	public class HeaderChannel : Channel
	{
		/// <summary>
		/// Deletes the header with the specified id from the designer database.
		/// </summary>
		/// <param name="id">The id of the header.</param>
		/// <returns>The header of the same group and type (or name) in the configuration hierarchy, or <c>null</c> if the header was not found.</returns>
		[ChannelMethod]
		[DemandAccess(typeof(Header), EntityAccessType.Delete)]
		internal Header Delete(int id)
		{
			using (var connection = Database.OpenConnection())
			{
				var header = this.CreateDao<HeaderDao>(connection);
				var entity = header.ReadById(id);

				if (entity == null)
				{
					return null;
				}

				var dao = this.CreateDao<HeaderGroupDao>(connection);
				// The group is read before the header is deleted; a missing group gives a null
				// group name for the lookup below.
				var g = dao.ReadById(entity.HeaderGroupId);
				string groupName = g == null ? null : g.Name;

				header.Delete(id);

				var hierarchy = Session.ConfigurationHierarchy;
				// A negative HeaderTypeId marks a special header, which is looked up by name
				// instead of by type.
				if (entity.HeaderTypeId > -1)
				{
					return header.ReadByGroupName(hierarchy, groupName, entity.HeaderTypeId);
				}
				return header.ReadSpecialByGroupName(hierarchy, groupName, entity.Name);
			}
		}

		/// <summary>
		/// Duplicates the specified header in the designer database.
		/// </summary>
		/// <param name="entity">The header.</param>
		/// <returns>The new <see cref="Header"/> instance.</returns>
		[ChannelMethod]
		[DemandAccess(typeof(Header), EntityAccessType.Create)]
		internal Header Copy(Header entity)
		{
			// Only headers of the session's own configuration may be copied.
			Assumes.IsTrue(entity.ConfigId == Session.ConfigId);

			using (var connection = Database.OpenConnection())
			{
				// The copy is placed in the same header group as the source header.
				return this.CreateDao<HeaderDao>(connection).Copy(Session.ConfigurationHierarchy, entity.Id, false, entity.HeaderGroupId);
			}
		}

		[ChannelMethod]
		[DemandAccess(typeof(Header), EntityAccessType.Create)]
		internal Header CopySpecial(int id)
		{
			using (var connection = Database.OpenConnection())
			{
				return this.CreateDao<HeaderDao>(connection).CopySpecialHeader(Session.ConfigurationHierarchy, id);
			}
		}

		/// <summary>
		/// Creates the specified <see cref="Header"/>.
		/// </summary>
		/// <param name="entity">The <see cref="Header"/> to create.</param>
		/// <returns>The created <see cref="Header"/> entity.</returns>
		[ChannelMethod]
		[DemandAccess(typeof(Header), EntityAccessType.Create)]
		internal Header Create(Header entity)
		{
			using (var connection = Database.OpenConnection())
			{
				return this.CreateDao<HeaderDao>(connection).Create(Session.ConfigurationHierarchy, entity.Name, entity.HeaderGroupId, entity.HeaderTypeId);
			}
		}
	}
}

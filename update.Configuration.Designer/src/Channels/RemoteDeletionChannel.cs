/*
 * Deletes and creates remote delete items over the designer channel. Delete only removes items
 * that belong to the session's current configuration. Create stores the given entity and returns
 * it read back from the database by the id the DAO produced.
 */
using System;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Configuration.Dao;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Data;

namespace update.Configuration.Designer.Channels
{
	/// <summary>
	/// Manages remove delete items. 
	/// </summary>
	[Channel]
	[DemandAccess(typeof(RemoteDeleteItem))]
	public class RemoteDeletionChannel : Channel
	{
		#region Methods

		/// <summary>
		/// Deletes a <see cref="RemoteDeleteItem"/> by its id.
		/// </summary>
		/// <param name="id">The id of the <see cref="RemoteDeleteItem"/> to delete.</param>
		[ChannelMethod]
		[DemandAccess(typeof(RemoteDeleteItem), EntityAccessType.Delete)]
		internal void Delete(int id)
		{
			using (IDatabaseConnection con = Database.OpenConnection())
			{
				RemoteDeleteItemDao dao = CreateDao<RemoteDeleteItemDao>(con);
				RemoteDeleteItem item = dao.ReadById(id);
				// An id that reads as null skips the ownership check and is still passed to
				// dao.Delete.
				if (item != null && item.ConfigId != Session.ConfigId)
				{
					throw new InvalidOperationException("Failed to delete remote delete item! " +
						"Only remote delete items from the current configuration can be deleted.");
				}
				dao.Delete(id);
			}
		}

		/// <summary>
		/// Creates a <see cref="RemoteDeleteItem"/>.
		/// </summary>
		/// <param name="entity">The entity holding the information for the <see cref="RemoteDeleteItem"/>.</param>
		/// <returns>The newly created <see cref="RemoteDeleteItem"/>.</returns>
		[ChannelMethod]
		[DemandAccess(typeof(RemoteDeleteItem), EntityAccessType.Create)]
		internal RemoteDeleteItem Create(RemoteDeleteItem entity)
		{
			using (IDatabaseConnection con = Database.OpenConnection())
			{
				//create the remote deletion item in common
				RemoteDeleteItemDao commonDao = CreateDao<RemoteDeleteItemDao>(con);
				int remoteDeleteItemId = commonDao.Create(entity);
				// The item is read back so the caller receives the stored row with its new id, not
				// the object it sent.
				return commonDao.ReadById(remoteDeleteItemId);
			}
		}

		#endregion
	}
}

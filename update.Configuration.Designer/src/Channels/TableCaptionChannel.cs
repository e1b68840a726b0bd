using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Designer.Channels;
using update.Configuration.Designer.Security;

namespace update.Configuration.Designer.Channels
{
	/// <summary>
	/// Channel used to manipulate the TableCaption entity.
	/// </summary>
	[Channel]
	[DemandAccess(typeof(TableCaption))]
	public class TableCaptionChannel : Channel
	{
		/// <summary>
		/// Creates a new table caption for the current configuration
		/// </summary>
		/// <param name="entity">Table caption</param>
		/// <param name="copyFromId">Identifier of the source table that will be copied</param>
		/// <returns>Newly created table caption</returns>
		[ChannelMethod]
		[DemandAccess(typeof(TableCaption), EntityAccessType.Create)]
		internal TableCaption Create(TableCaption entity, int copyFromId)
		{
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<TableCaptionDao>(conn);
				// An empty name is taken from the source caption, so with no name copyFromId must
				// point to an existing caption.
				if (string.IsNullOrEmpty(entity.Name))
					entity.Name = dao.ReadById(copyFromId).Name;
				// Any copyFromId of -1 or below means a plain create on entity.TableId; 0 and
				// above copy the source caption.
				var newId = copyFromId > -1 ? dao.Copy(entity, copyFromId, entity.Name) : dao.Create(entity, entity.Name, entity.TableId);
				// The caption is read back by the new identifier so the caller receives the stored
				// state.
				return dao.ReadById(newId);
			}
		}

		/// <summary>
		/// Saves a table caption by updating it at database level.
		/// </summary>
		/// <param name="tableCaption">Table caption</param>
		/// <param name="history">History information</param>
		/// <returns>Saved table caption</returns>
		[ChannelMethod]
		[DemandAccess(typeof(TableCaption), EntityAccessType.Update)]
		internal TableCaption Save(TableCaption tableCaption, UnitHistoryInfo history)
		{
			// If another request already updated this caption, that version is returned and
			// nothing is written.
			var alreadySaved = GetAlreadyUpdatedEntity<TableCaption>(tableCaption, "TableCaption");
			if (alreadySaved != null)
				return alreadySaved;

			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<TableCaptionDao>(conn);
				dao.Update(tableCaption, history);
				var returnCaption = dao.ReadById(tableCaption.Id);
				// Modify time is only refreshed for a positive identifier; OverrideMissedChanges
				// is cleared so the next save is checked again.
				if (returnCaption != null && tableCaption.Id > 0)
				{
					returnCaption.LastModifyTime = GetLastModifyTime(returnCaption.Id, "TableCaption");
					returnCaption.OverrideMissedChanges = false;
				}
				return returnCaption;
			}
		}

		/// <summary>
		/// Deletes a table caption.
		/// </summary>
		/// <param name="id">Identifier of the table caption that will be deleted.</param>
		/// <returns>Parent table caption or null</returns>
		[ChannelMethod]
		[DemandAccess(typeof(TableCaption), EntityAccessType.Delete)]
		internal TableCaption Delete(int id)
		{
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<TableCaptionDao>(conn);
				// A null result means nothing was deleted, and the caller gets null.
				var deletedCaption = dao.Delete(id);
				if (deletedCaption == null)
					return null;
				// After deletion the caption with the same name still visible through the
				// configuration hierarchy is returned, or null if none.
				return dao.ReadByName(Session.ConfigurationHierarchy, deletedCaption.Name, false);
			}
		}

		/// <summary>
		/// Copies the specific table caption to the new one.
		/// </summary>
		/// <param name="id">Identifier of the table caption that will be copied</param>
		/// <param name="entity">New table caption</param>
		/// <returns>New table caption</returns>
		[DemandAccess(typeof(TableCaption), EntityAccessType.Create)]
		[ChannelMethod]
		internal TableCaption Copy(int id, TableCaption entity)
		{
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<TableCaptionDao>(conn);
				// The copy keeps the name given in the target entity.
				var newId = dao.Copy(entity, id, entity.Name);
				return dao.ReadById(newId);
			}
		}
	}
}

using System;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Channels
{
	/// <summary>
	/// Channel used to manipulate the TreeView entity.
	/// </summary>
	[Channel]
	[DemandAccess(typeof(TreeView))]
	public class TreeViewChannel : Channel
	{
		/// <summary>
		/// Creates a new treeView for the current configuration
		/// </summary>
		/// <param name="entity">treeView</param>
		/// <param name="copyFromId">Identifier of the source treeView that will be copied</param>
		/// <returns>Newly created treeView</returns>
		[ChannelMethod]
		[DemandAccess(typeof(TreeView), EntityAccessType.Create)]
		internal TreeView Create(TreeView entity, int copyFromId)
		{
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<TreeViewDao>(conn);
				// With no name the source tree view supplies it, so copyFromId must be valid in
				// that case.
				if (string.IsNullOrEmpty(entity.Name))
				{
					var sourceEntity = dao.ReadById(copyFromId);
					entity.Name = sourceEntity.Name;
				}
				int newId;
				// Copies are made into the current configuration and skip the duplicate-name check
				// below.
				if (copyFromId > -1)
				{
					newId = dao.Copy(Configuration, copyFromId, entity.Name);
				}
				//NOTE: A configuration shout not contains TreeViews with the same name even if they are plataform specific
				else if (dao.ReadByName(Configuration, entity.Name) != null)
				{
					// A duplicate name ends the create with null rather than an error.
					return null;
				}
				else
				{
					newId = dao.Create(Configuration, entity.Name, entity.TableId);
				}
				return dao.ReadById(newId);
			}
		}

		/// <summary>
		/// Deletes specific treeview
		/// </summary>
		/// <param name="id">Identifier of the treeview that will be deleted.</param>
		[ChannelMethod]
		[DemandAccess(typeof(TreeView), EntityAccessType.Delete)]
		internal TreeView Delete(int id)
		{
			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<TreeViewDao>(conn);
				// The tree view is read before deletion because its name is needed afterwards to
				// find the parent.
				var treeView = dao.ReadById(id);
				dao.Delete(id);
				// An unknown id leaves treeView null and this line throws.
				return dao.ReadNextParent(Session.ConfigurationHierarchy, treeView.Name);
			}
		}

		/// <summary>
		/// Saves a treeView by updating it at database level.
		/// </summary>
		/// <param name="entity">treeview</param>
		/// <param name="history">History information</param>
		/// <returns>Saved treeview</returns>
		[DemandAccess(typeof(TreeView), EntityAccessType.Update)]
		[ChannelMethod]
		internal TreeView Save(TreeView entity, Contracts.Services.UnitHistoryInfo history)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}
			var alreadySaved = GetAlreadyUpdatedEntity<TreeView>(entity, "TreeView");
			if (alreadySaved != null)
				return alreadySaved;

			using (var conn = Database.OpenConnection())
			{
				var dao = CreateDao<TreeViewDao>(conn);
				dao.Update(entity, history);
			}
			// The modify time is read after the connection is closed, so it reflects the committed
			// update.
			entity.LastModifyTime = GetLastModifyTime(entity.Id, "TreeView");
			return entity;
		}
	}
}

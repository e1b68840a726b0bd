/*
 * Serves field group create, copy, delete, read and update calls over channel methods. Each method
 * opens its own database connection, builds a FieldGroupDao on it and disposes the connection when
 * the call returns. Most name lookups resolve within the session's configuration hierarchy. Create
 * instead builds the hierarchy from the entity's own ConfigId and VerticalId, and
 * ReadByConfigAndName from a given configuration with the session's vertical.
 */
using System.Collections.Generic;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Lib;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Channels
{
	/// <summary>
	/// Channel used to manipulate a field group entities
	/// </summary>
	[Channel]
	[DemandAccess(typeof(FieldGroup))]
	public class FieldGroupChannel : Channel
    {
        /// <summary>
        /// Creates a new field group for the current configuration
        /// </summary>
        /// <param name="entity">field group</param>
        /// <param name="copyFromId">Identifier of the source field group that will be copied</param>
        /// <param name="tableId">Identifier of the table</param>
        /// <returns>Newly created field group</returns>
        [ChannelMethod]
        [DemandAccess(typeof(FieldGroup), EntityAccessType.Create)]
        internal FieldGroup Create(FieldGroup entity, int copyFromId, int tableId)
        {
            using (var conn = Database.OpenConnection())
            {
                var dao = CreateDao<FieldGroupDao>(conn);
                // With no name supplied, the source group's name is used; this read runs even when
                // copyFromId is -1.
                if (string.IsNullOrEmpty(entity.Name))
                {
                    var sourceEntity = dao.ReadById(copyFromId);
                    entity.Name = sourceEntity.Name;
                }
                // Any copyFromId above -1 copies that source into the entity's hierarchy under
                // entity.Name; -1 or lower creates a fresh group on tableId. Example: copyFromId 7
                // copies group 7, while copyFromId -1 creates a new group.
                return copyFromId > -1 ? dao.Copy(ConfigurationTools.GetHierarchy(entity.ConfigId, entity.VerticalId), copyFromId, entity.Name) : dao.Create(entity, entity.Name, tableId);
            }
        }

        /// <summary>
        /// Deletes fieldGroup
        /// </summary>
        /// <param name="id">Identifier of the field group.</param>
        [ChannelMethod]
        [DemandAccess(typeof(FieldGroup), EntityAccessType.Delete)]
        internal FieldGroup Delete(int id)
        {
            using (var conn = Database.OpenConnection())
            {
                var dao = CreateDao<FieldGroupDao>(conn);
                // The group is read before deletion because its Name and TableId are needed
                // afterwards to find and return the next parent group.
                var fieldGroup = dao.ReadById(id);
                dao.Delete(id);
                return dao.ReadNextParent(Session.ConfigurationHierarchy, fieldGroup.Name, fieldGroup.TableId);
            }
        }

        [ChannelMethod]
        internal FieldGroup Read(int id)
        {
            using (var conn = Database.OpenConnection())
            {
                var dao = CreateDao<FieldGroupDao>(conn);
                return dao.ReadById(id);
            }
        }

        [ChannelMethod]
        internal FieldGroup ReadByName(string name)
        {
            using (var conn = Database.OpenConnection())
            {
                var dao = CreateDao<FieldGroupDao>(conn);
                return dao.ReadByName(Session.ConfigurationHierarchy, name);
            }
        }

        [ChannelMethod]
        internal FieldGroup ReadByConfigAndName(string name, int configId)
        {
            using (var conn = Database.OpenConnection())
            {
                var dao = CreateDao<FieldGroupDao>(conn);
                // The hierarchy comes from the caller's configId rather than the session's
                // configuration, while the vertical stays the session's.
                var hierarchy = ConfigurationTools.GetHierarchy(configId, Session.VerticalId);
                return dao.ReadByName(hierarchy, name);
            }
        }

        [ChannelMethod]
        internal IList<FieldGroup> ReadExtendedGroups(string name, int configurationId)
        {
            using (var conn = Database.OpenConnection())
            {
                var dao = CreateDao<FieldGroupDao>(conn);
                // configurationId is passed through to the DAO alongside the session hierarchy, so
                // both take part in the lookup.
                return dao.FindExtendedGroups(Session.ConfigurationHierarchy, name, configurationId);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(FieldGroup), EntityAccessType.Update)]
        internal void Update(FieldGroup entity)
        {
            using (var conn = Database.OpenConnection())
            {
                var dao = CreateDao<FieldGroupDao>(conn);
                dao.Update(entity);
            }
        }
	}
}

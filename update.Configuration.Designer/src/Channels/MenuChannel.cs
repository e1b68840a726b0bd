/*
 * Exposes menu item operations as channel methods, each opening its own database connection and
 * delegating to MenuItemDao, plus ActionDao when saving. Type-based reads, extensions and
 * deletions are scoped to the session's configuration hierarchy, while copies use the hierarchy
 * taken from the supplied entity. Caller-supplied type strings are mapped to MenuItemType before
 * any DAO call. Save writes the linked action and the item inside one transaction.
 */
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Data;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Contracts.Services;
using update.Configuration.Designer.Security;
using update.Configuration.Designer.Lib;


namespace update.Configuration.Designer.Channels
{
    /// <summary>
    /// Some methods add their own DemandAccess attributes naming Create, Delete or Update access
    /// alongside this class-level demand.
    /// </summary>
    [Channel]
    [DemandAccess(typeof (MenuItem))]
    public class MenuChannel : Channel
    {
        [ChannelMethod]
        internal MenuItem ReadById(int menuId)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                return CreateDao<MenuItemDao>(connection).ReadById(menuId);
            }
        }

        [ChannelMethod]
        internal IEntityCollection<MenuItem> ReadByType(string type)
        {
            MenuItemType menuItemType = GetMenuItemType(type);
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                return CreateDao<MenuItemDao>(connection).FindDistinctByType(Session.ConfigurationHierarchy, menuItemType);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(MenuItem), EntityAccessType.Create)]
        internal MenuItem Create(MenuItem entity, string type, bool isMainMenu = true)
        {
            MenuItemType menuItemType = GetMenuItemType(type);
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                // The name is passed separately from the entity. isMainMenu defaults to true when
                // the caller omits it.
                return CreateDao<MenuItemDao>(connection).Create(entity.Name, menuItemType, entity, isMainMenu);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(MenuItem), EntityAccessType.Create)]
        internal MenuItem Copy(int menuId, MenuItem entity)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                // The false flag selects copying, where Extend passes true. The copy lands in the
                // entity's hierarchy under the entity's name.
                return CreateDao<MenuItemDao>(connection).CopyOrExtend(ConfigurationTools.GetHierarchy(entity), menuId, false, entity.Name);
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(MenuItem), EntityAccessType.Create)]
        internal int Extend(int menuId)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                MenuItem result = CreateDao<MenuItemDao>(connection).CopyOrExtend(Session.ConfigurationHierarchy, menuId, true);
                // A null result is reported as -1, so callers always receive an int.
                return result == null ? -1 : result.Id;
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(MenuItem), EntityAccessType.Delete)]
        internal MenuItem Delete(int menuId)
        {
            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                MenuItemDao dao = CreateDao<MenuItemDao>(connection);
                // The item and its action flag are captured before Delete so they stay available
                // for the comparison afterwards.
                MenuItem menu = dao.ReadById(menuId);
                bool isMenuAction = dao.IsAction(menuId); 
                dao.Delete(Session.ConfigurationHierarchy, menuId);
                // After deletion, an item with the same name may still resolve in the session
                // hierarchy. It is returned only when both its application-menu flag and its
                // action status match the deleted item. For example, deleting an action item whose
                // same-named survivor has no action yields null.
                MenuItem overriden = dao.ReadByName(Session.ConfigurationHierarchy, menu.Name);
                if (overriden == null)
                    return null;
                bool isOverridenMenuItemAction = dao.IsAction(overriden.Id);
                return (overriden.IsApplicationMenu == menu.IsApplicationMenu) && (isOverridenMenuItemAction == isMenuAction) ? overriden : null;
            }
        }

        [ChannelMethod]
        [DemandAccess(typeof(MenuItem), EntityAccessType.Update)]
        internal MenuItem Save(MenuItem menuItem, Entities.Action action, UnitHistoryInfo history)
        {
            // The save below runs only when GetAlreadyUpdatedEntity yields null for the "MenuItem"
            // key; otherwise that entity is returned unchanged.
            MenuItem entity = GetAlreadyUpdatedEntity<MenuItem>(menuItem, "MenuItem");
            if (entity != null)
                return entity;

            using (IDatabaseConnection connection = Database.OpenConnection())
            {
                using (IDatabaseTransaction transaction = connection.BeginTransaction())
                {
                    ActionDao actionDao = CreateDao<ActionDao>(connection);
                    MenuItemDao dao = CreateDao<MenuItemDao>(connection);
                    if (action != null)
                    {
                        // The action reuses the id already linked to this menu item. The id
                        // returned by CreateOrUpdateOrDelete is stored on menuItem before Update,
                        // so the saved item references it.
                        action.Id = dao.GetActionId(menuItem.Id);
                        action.VerticalId = menuItem.VerticalId;
                        action.OwnerType = "menu-item";
                        menuItem.ActionId = actionDao.CreateOrUpdateOrDelete(action.Id, action);
                    }
                    else if (menuItem.ActionId <= 0)
                    {
                        // With no action supplied and no positive ActionId, any action still
                        // linked to the item is removed.
                        dao.DeleteAction(menuItem.Id);
                    }
                    menuItem = dao.Update(menuItem, history);
                    // Commit is reached only if the action write and the item update both finish
                    // without throwing.
                    transaction.Commit();
                }
            }

            return menuItem;
        }

        /// <summary>
        /// Any unrecognised string, including null, falls back to Application. For example, "menu"
        /// maps to MenuItemType.Application.
        /// </summary>
        private static MenuItemType GetMenuItemType(string type)
        {
            switch (type)
            {
                case "application":
                    return MenuItemType.Application;
                case "applicationAction":
                    return MenuItemType.ApplicationAction;
                case "context":
                    return MenuItemType.Context;
                case "action":
                    return MenuItemType.Action;
            }
            return MenuItemType.Application;
        }

        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")] 
        public class ProcessAssignment
        {
            public int EntryId { get; set; }

            public string Process { get; set; }
        }
    }
}
